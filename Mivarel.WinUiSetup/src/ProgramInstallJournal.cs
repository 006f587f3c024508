/*
 * Persists and reads the pending-install journal. Write serializes a Snapshot to a temporary file
 * beside the journal, flushes it and moves it over pending-update.json. TryReadOrThrow parses the
 * file back and turns any read error, parse error or missing required field into
 * ProgramInstallJournalCorruptException. A missing file means no open transaction and yields null,
 * and Clear deletes the file to close one. BlocksLaunch folds both outcomes into a launch gate: an
 * existing journal or a corrupt one blocks, and only its absence allows launch. Path lists are
 * stored with forward slashes both on write and on read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 程序安装供应链事务（schema v2）：pending-update.json 存在即视为未完成事务。
/// </summary>
internal static class ProgramInstallJournal
{
    /// <summary>
    /// Written when a snapshot carries zero or a negative schema version, and assumed on read when
    /// the field is missing or is not an int32.
    /// </summary>
    public const int SchemaVersion = 2;
    public const string FileName = "pending-update.json";

    /// <summary>
    /// The install directory is made absolute first, so a relative argument yields the same journal
    /// path as its full form.
    /// </summary>
    public static string GetPath(string installDir) => Path.Combine(Path.GetFullPath(installDir), FileName);

    public static void Write(string installDir, Snapshot snapshot)
    {
        _ = snapshot ?? throw new ArgumentNullException(nameof(snapshot));
        var path = GetPath(installDir);
        // The temp file sits in the same directory as the journal, so the final step is a move
        // within one folder.
        var tmp = path + ".tmp";
        // Null strings become empty and lists are normalized here, so no field is written as JSON
        // null; an empty version, staging_dir or backup_root written this way is still rejected
        // later by TryReadOrThrow.
        var payload = new Dictionary<string, object?>
        {
            ["schema_version"] = snapshot.SchemaVersion <= 0 ? SchemaVersion : snapshot.SchemaVersion,
            ["version"] = snapshot.Version ?? string.Empty,
            ["package_kind"] = InstalledPackageMeta.NormalizePackageKind(snapshot.PackageKind),
            ["staging_dir"] = snapshot.StagingDir ?? string.Empty,
            ["started_at"] = string.IsNullOrWhiteSpace(snapshot.StartedAt)
                ? DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
                : snapshot.StartedAt,
            ["transaction_id"] = snapshot.TransactionId ?? string.Empty,
            ["backup_root"] = snapshot.BackupRoot ?? string.Empty,
            ["backup_complete"] = snapshot.BackupComplete,
            ["added"] = NormalizeList(snapshot.Added),
            ["baseline_manifest"] = NormalizeList(snapshot.BaselineManifest),
        };
        var json = JsonSerializer.Serialize(payload, new JsonSerializerOptions { WriteIndented = true }) + "\n";
        // UTF8Encoding(false) writes no byte-order mark.
        File.WriteAllText(tmp, json, new System.Text.UTF8Encoding(false));
        using (var fs = new FileStream(tmp, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        {
            // Flush(true) pushes the temp file to disk before it replaces the live journal, so the
            // rename never exposes half-written data.
            fs.Flush(true);
        }

        // Overwrite is allowed, so an older journal is replaced by the move instead of being
        // deleted first, and there is no moment without a journal file.
        File.Move(tmp, path, true);
        File.Delete(tmp);
    }

    public static Snapshot? TryReadOrThrow(string installDir)
    {
        var path = GetPath(installDir);
        if (!File.Exists(path))
        {
            return null;
        }

        string content;
        try
        {
            content = File.ReadAllText(path, System.Text.Encoding.UTF8);
        }
        catch (Exception ex)
        {
            // Any I/O failure, including denied access, is reported as corruption, so callers
            // treat an unreadable journal like a malformed one.
            throw new ProgramInstallJournalCorruptException("无法读取 pending-update.json: " + path, ex);
        }

        try
        {
            using var doc = JsonDocument.Parse(content);
            var root = doc.RootElement;
            // These three must be present, non-blank strings; a non-string value makes GetString
            // throw, and the general catch below converts that to corruption.
            var version = RequireString(root, "version");
            var stagingDir = RequireString(root, "staging_dir");
            var startedAt = RequireString(root, "started_at");
            var txnId = OptionalString(root, "transaction_id");
            var kind = OptionalString(root, "package_kind");
            var backupRoot = OptionalString(root, "backup_root");
            // These three are read leniently but are still required, and all three are reported
            // with one combined message.
            if (string.IsNullOrWhiteSpace(txnId) || string.IsNullOrWhiteSpace(kind) || string.IsNullOrWhiteSpace(backupRoot))
            {
                throw new ProgramInstallJournalCorruptException(
                    "pending-update.json 缺少 transaction_id/package_kind/backup_root，拒绝恢复。");
            }

            // Only a literal JSON true counts; false, the string "true" or a missing field all
            // mean the backup is incomplete, so Resume repeats it.
            var backupComplete = root.TryGetProperty("backup_complete", out var bc) && bc.ValueKind == JsonValueKind.True;
            // A number that does not fit int32, such as 2.5, falls back to SchemaVersion; a
            // non-number value makes TryGetInt32 throw, and the file is reported as corrupt.
            var schema = root.TryGetProperty("schema_version", out var sv) && sv.TryGetInt32(out var svInt) ? svInt : SchemaVersion;
            return new Snapshot(
                schema,
                version,
                InstalledPackageMeta.NormalizePackageKind(kind),
                stagingDir,
                startedAt,
                txnId,
                backupRoot,
                backupComplete,
                ReadStringArray(root, "added"),
                ReadStringArray(root, "baseline_manifest"));
        }
        catch (ProgramInstallJournalCorruptException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ProgramInstallJournalCorruptException("pending-update.json 解析失败，拒绝恢复。", ex);
        }
    }

    public static void Clear(string installDir)
    {
        var path = GetPath(installDir);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>有 pending 时阻止启动（聚合门禁）；损坏时返回 true 且 reason 说明。</summary>
    public static bool BlocksLaunch(string installDir, out string reason)
    {
        // reason stays empty only on the path that returns false.
        reason = string.Empty;
        try
        {
            // Only corruption is caught; other exceptions, such as an invalid install path
            // rejected by Path.GetFullPath, propagate to the caller.
            var p = TryReadOrThrow(installDir);
            if (p == null)
            {
                return false;
            }

            reason = "存在未完成安装事务（pending-update.json），请先修复或回滚后再启动。";
            return true;
        }
        catch (ProgramInstallJournalCorruptException ex)
        {
            reason = ex.Message;
            return true;
        }
    }

    /// <summary>
    /// Drops blank entries, turns backslashes into forward slashes, then removes case-insensitive
    /// duplicates and keeps the first spelling; for example, ["a\b.dll", "A/B.dll", " "] becomes
    /// ["a/b.dll"].
    /// </summary>
    private static string[] NormalizeList(IReadOnlyList<string>? items)
    {
        return (items ?? Array.Empty<string>())
            .Where(static s => !string.IsNullOrWhiteSpace(s))
            .Select(static s => s.Replace('\\', '/'))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    /// <summary>
    /// A missing property or a null or blank value throws corruption with the field name; a
    /// non-string value throws from GetString instead.
    /// </summary>
    private static string RequireString(JsonElement root, string name)
    {
        if (!root.TryGetProperty(name, out var v))
        {
            throw new ProgramInstallJournalCorruptException("pending-update.json 缺少字段: " + name);
        }

        var s = v.GetString();
        if (string.IsNullOrWhiteSpace(s))
        {
            throw new ProgramInstallJournalCorruptException("pending-update.json 字段为空: " + name);
        }

        return s;
    }

    private static string OptionalString(JsonElement root, string name)
    {
        // A JSON null becomes an empty string; other non-string values throw from GetString.
        return root.TryGetProperty(name, out var v) ? v.GetString() ?? string.Empty : string.Empty;
    }

    /// <summary>
    /// Unlike NormalizeList, this keeps both order and duplicates; a missing or non-array property
    /// yields an empty list, and a non-string element throws.
    /// </summary>
    private static IReadOnlyList<string> ReadStringArray(JsonElement root, string name)
    {
        var list = new List<string>();
        if (!root.TryGetProperty(name, out var arr) || arr.ValueKind != JsonValueKind.Array)
        {
            return list;
        }

        foreach (var item in arr.EnumerateArray())
        {
            var s = item.GetString();
            if (!string.IsNullOrWhiteSpace(s))
            {
                list.Add(s.Replace('\\', '/'));
            }
        }

        return list;
    }

    /// <summary>
    /// Added lists payload files that did not exist before the install, and Rollback deletes them;
    /// BaselineManifest lists those that did exist. The transaction stores the zip's full path in
    /// StagingDir.
    /// </summary>
    public sealed record Snapshot(
        int SchemaVersion,
        string Version,
        string PackageKind,
        string StagingDir,
        string StartedAt,
        string TransactionId,
        string BackupRoot,
        bool BackupComplete,
        IReadOnlyList<string> Added,
        IReadOnlyList<string> BaselineManifest);
}

/// <summary>
/// Raised for a journal that exists but cannot be used; BlocksLaunch treats it as blocking and uses
/// its message as the reason.
/// </summary>
internal sealed class ProgramInstallJournalCorruptException : Exception
{
    public ProgramInstallJournalCorruptException(string message)
        : base(message)
    {
    }

    public ProgramInstallJournalCorruptException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
