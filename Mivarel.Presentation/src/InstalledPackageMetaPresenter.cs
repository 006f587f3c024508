/*
 * Parses the installed-package JSON into a Snapshot and compares it with the client version to
 * produce a one-line reconcile message. TryParse returns null for blank or unparsable input, and
 * FormatReconcile reports null as "missing", so a caller can pass the parse result straight in.
 */
using System.Text.Json;

namespace Mivarel.Presentation;

/// <summary>
/// 包目录 <c>installed.json</c> 只读解析与 reconcile 文案（纯逻辑，无 I/O）。
/// </summary>
public static class InstalledPackageMetaPresenter
{
    public const string FileName = "installed.json";

    public sealed record Snapshot(
        int SchemaVersion,
        string? Version,
        string? PackageKind,
        string? Source,
        string? Channel);

    public static Snapshot? TryParse(string? json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return null;
        }

        try
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;
            // A schema_version that is missing or is not a 32-bit integer becomes 0 rather than
            // failing the parse.
            int schema = root.TryGetProperty("schema_version", out var sv) && sv.TryGetInt32(out var v) ? v : 0;
            return new Snapshot(
                schema,
                GetString(root, "version"),
                GetString(root, "package_kind"),
                GetString(root, "source"),
                GetString(root, "channel"));
        }
        catch
        {
            // Any parse error gives null, including malformed JSON and a root that is not an
            // object, where TryGetProperty throws.
            return null;
        }
    }

    /// <summary><c>installed.json</c> version 与客户端构建版对齐诊断。</summary>
    public static string FormatReconcile(string clientVersion, Snapshot? installed)
    {
        var client = (clientVersion ?? string.Empty).Trim();
        if (installed is null)
        {
            return "installed-meta missing client=" + client;
        }

        var disk = (installed.Version ?? string.Empty).Trim();
        // A Snapshot whose version is missing, not a string, or blank is reported as "unreadable",
        // which keeps it separate from a file that is missing.
        if (string.IsNullOrWhiteSpace(disk))
        {
            return "installed-meta unreadable client=" + client;
        }

        // Both versions are trimmed and compared ignoring case, so " v1 " and "V1" count as
        // matched.
        var match = string.Equals(disk, client, StringComparison.OrdinalIgnoreCase);
        return "installed-meta "
            + (match ? "matched" : "mismatch")
            + " client=" + client
            + " disk=" + disk
            + " kind=" + (installed.PackageKind ?? "-")
            + " source=" + (installed.Source ?? "-")
            + " schema=" + installed.SchemaVersion;
    }

    /// <summary>
    /// Only JSON string values are read, so a numeric or null field comes back as null and prints
    /// as "-", or as "unreadable" for version.
    /// </summary>
    private static string? GetString(JsonElement root, string name) =>
        root.TryGetProperty(name, out var el) && el.ValueKind == JsonValueKind.String
            ? el.GetString()
            : null;
}
