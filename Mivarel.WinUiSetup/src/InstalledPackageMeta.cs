/*
 * Builds and reads the installed.json record kept in an install directory. Write serializes a
 * record through BuildJson, adds the directory as install_dir, and saves it as UTF-8 without a
 * BOM. TryReadVersion reads back only the version field and returns false for a missing file, a
 * parse error or a non-string value.
 */
using System.Text;
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 读写安装目录中的安装记录 <c>installed.json</c>。
/// </summary>
public static class InstalledPackageMeta
{
    public const int SchemaVersion = 1;
    public const string FileName = "installed.json";
    public const string KindFull = "full";
    public const string KindDelta = "delta";
    public const string SourceSetup = "mivarel_setup";
    public const string SourceUpdater = "etfupdate_winui";
    /// <summary>Windows 端发行渠道标识。</summary>
    public const string ChannelWinui = "winui";

    /// <summary>
    /// The match is case-insensitive, so "DELTA" gives "delta"; null, empty or any other kind
    /// becomes "full".
    /// </summary>
    public static string NormalizePackageKind(string? packageKind)
    {
        if (string.Equals(packageKind, KindDelta, StringComparison.OrdinalIgnoreCase))
        {
            return KindDelta;
        }
        return KindFull;
    }

    /// <summary>序列化 installed.json 内容（末尾追加 LF）。</summary>
    public static string BuildJson(
        string version,
        string packageKind,
        string source,
        int fileCount,
        string? installDir = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(version);
        // A blank source falls back to SourceSetup. installed_at is UTC to the second, with a
        // literal Z suffix.
        var payload = new Dictionary<string, object?>
        {
            ["schema_version"] = SchemaVersion,
            ["version"] = version.Trim(),
            ["package_kind"] = NormalizePackageKind(packageKind),
            ["channel"] = ChannelWinui,
            ["source"] = string.IsNullOrWhiteSpace(source) ? SourceSetup : source.Trim(),
            ["installed_at"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
            ["file_count"] = fileCount,
        };
        // When installDir is blank the install_dir key is left out rather than written as null.
        if (!string.IsNullOrWhiteSpace(installDir))
        {
            payload["install_dir"] = installDir;
        }
        return JsonSerializer.Serialize(payload, new JsonSerializerOptions { WriteIndented = true }) + "\n";
    }

    public static void Write(
        string installDir,
        string version,
        string packageKind,
        string source,
        int fileCount)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(installDir);
        var path = Path.Combine(installDir, FileName);
        var json = BuildJson(version, packageKind, source, fileCount, installDir);
        // The encoder emits no byte order mark, so the file starts directly with the JSON text.
        File.WriteAllText(path, json, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
    }

    /// <summary>从 installed.json 读 <c>version</c>；解析失败返回 false。</summary>
    public static bool TryReadVersion(string installDir, out string version)
    {
        // version stays null on every false return, so callers must check the result before using
        // it.
        version = null!;
        try
        {
            var path = Path.Combine(installDir, FileName);
            if (!File.Exists(path))
            {
                return false;
            }

            using var doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8));
            if (doc.RootElement.TryGetProperty("version", out var el) &&
                el.ValueKind == JsonValueKind.String)
            {
                version = el.GetString()!;
                // A version that is present but whitespace-only returns false, with version set to
                // that string.
                return !string.IsNullOrWhiteSpace(version);
            }
        }
        catch
        {
            // I/O, access and JSON errors are all turned into false instead of propagating.
            return false;
        }
        return false;
    }
}
