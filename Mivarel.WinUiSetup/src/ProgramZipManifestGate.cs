/*
 * Acts as the integrity gate for a program zip. The root program_manifest.json lists each file to
 * install with its SHA-256. ValidateAndGetAllowlist requires the archive's installable entries to
 * match that list exactly, in both directions and hash by hash, before anything is extracted.
 * Manifest paths and zip entry paths both pass through NormalizeSafeRelativePath, so both are
 * compared in the same slash-separated relative form, ignoring case. Control files and paths
 * excluded by ProgramPackageExtractor.ShouldSkipEntry are left out on both sides.
 * ReadInstalledManifest reads the same manifest from an installed folder to recover its version
 * and registered file list.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 程序 ZIP 的唯一完整性门禁：根级 program_manifest.json（SSOT）。
/// ZIP 内 entry 必须是 files[] 路径的超集，且 SHA 逐项一致。
/// </summary>
internal static class ProgramZipManifestGate
{
    public const string ManifestEntryName = "program_manifest.json";

    private sealed record ManifestFileEntry(string RelativePath, string Sha256);

    public sealed record InstalledManifest(string? Version, IReadOnlyList<string> RelativePaths);

    /// <summary>
    /// The version comes from a string "version" property, else a string "app_version", else null.
    /// A missing manifest or an empty files[] throws, so callers never receive an empty path list.
    /// </summary>
    public static InstalledManifest ReadInstalledManifest(string installDir)
    {
        if (string.IsNullOrWhiteSpace(installDir))
            throw new InvalidDataException("安装目录为空，无法读取 program_manifest.json。");
        var path = Path.Combine(Path.GetFullPath(installDir.Trim()), ManifestEntryName);
        if (!File.Exists(path))
        {
            throw new InvalidDataException(
                "安装目录缺少 program_manifest.json，拒绝卸载（fail-closed）。path=" + path);
        }

        var json = File.ReadAllText(path, System.Text.Encoding.UTF8);
        using var doc = JsonDocument.Parse(json);
        string? ver = null;
        if (doc.RootElement.TryGetProperty("version", out var verEl)
            && verEl.ValueKind == JsonValueKind.String)
        {
            ver = verEl.GetString();
        }
        else if (doc.RootElement.TryGetProperty("app_version", out var appVerEl)
                 && appVerEl.ValueKind == JsonValueKind.String)
        {
            ver = appVerEl.GetString();
        }

        var files = ParseFiles(json);
        if (files.Count <= 0)
            throw new InvalidDataException("program_manifest.json files[] 为空，拒绝卸载。");

        return new InstalledManifest(ver, files.Select(f => f.RelativePath).ToList());
    }

    /// <summary>解压前校验 ZIP 与嵌入 manifest；返回登记的相对路径（allowlist）。</summary>
    public static IReadOnlyList<string> ValidateAndGetAllowlist(ZipArchive archive)
    {
        ArgumentNullException.ThrowIfNull(archive);

        var manifestEntry = FindManifestEntry(archive);
        if (manifestEntry is null)
            throw new InvalidDataException($"ZIP 缺少嵌入控制文件 {ManifestEntryName}，拒绝解压。");

        string manifestJson;
        using (var stream = manifestEntry.Open())
        using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8))
        {
            manifestJson = reader.ReadToEnd();
        }

        var manifestFiles = ParseFiles(manifestJson);
        if (manifestFiles.Count <= 0)
            throw new InvalidDataException("program_manifest.json files[] 为空，拒绝解压。");

        // ParseFiles has already rejected exact and case-only duplicate paths, so these Add calls
        // cannot collide.
        var expectedByPath = new Dictionary<string, ManifestFileEntry>(StringComparer.OrdinalIgnoreCase);
        foreach (var mf in manifestFiles)
            expectedByPath.Add(mf.RelativePath, mf);

        var actualByPath = new Dictionary<string, ZipArchiveEntry>(StringComparer.OrdinalIgnoreCase);
        var seenOrdinal = new HashSet<string>(StringComparer.Ordinal);

        // Directory entries, control files and skipped paths are dropped before normalization, and
        // every remaining entry must be a safe relative path. An exact repeat fails on the ordinal
        // set; a repeat that differs only in case passes that set and fails on the
        // case-insensitive dictionary instead.
        foreach (var zipEntry in archive.Entries)
        {
            var rel = NormalizeEntryRelativePath(zipEntry);
            if (rel.Length == 0) continue;
            if (IsControlEntry(rel)) continue;
            if (ProgramPackageExtractor.ShouldSkipEntry(rel)) continue;

            var safe = NormalizeSafeRelativePath(rel, "zip entry");
            if (!seenOrdinal.Add(safe))
                throw new InvalidDataException("ZIP 存在重复 entry 路径。path=" + safe);
            if (actualByPath.ContainsKey(safe))
                throw new InvalidDataException("ZIP 存在大小写冲突 entry。path=" + safe);
            actualByPath.Add(safe, zipEntry);
        }

        // In the first direction, each manifest file must exist in the zip, matched regardless of
        // case, and must hash to the recorded value. Each entry is read fully into memory to be
        // hashed.
        foreach (var mf in manifestFiles)
        {
            if (!actualByPath.TryGetValue(mf.RelativePath, out var zipEntry))
                throw new InvalidDataException("manifest 登记的文件在 ZIP 中不存在。path=" + mf.RelativePath);

            var actualSha = Sha256Entry(zipEntry);
            if (!string.Equals(actualSha, mf.Sha256, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException(
                    "ZIP entry SHA256 与 manifest 不一致。path=" + mf.RelativePath
                    + " expect=" + mf.Sha256 + " actual=" + actualSha);
            }
        }

        // In the second direction, any installable entry that the manifest does not list rejects
        // the archive. Together with the loop above, this makes the zip's installable entries
        // equal the registered set.
        foreach (var key in actualByPath.Keys)
        {
            if (!expectedByPath.ContainsKey(key))
                throw new InvalidDataException("ZIP 存在未登记于 manifest files[] 的 entry。path=" + key);
        }

        return manifestFiles.Select(static e => e.RelativePath).ToList();
    }

    /// <summary>
    /// Trims the path and turns backslashes into slashes. It then rejects control characters,
    /// rooted paths, a leading slash, any colon (drive letters and alternate data streams), and
    /// empty, . or .. segments. Example: " bin\app.dll " becomes bin/app.dll, while bin//app.dll,
    /// ../app.dll and C:/app.dll all throw.
    /// </summary>
    internal static string NormalizeSafeRelativePath(string? rel, string fieldName)
    {
        if (string.IsNullOrWhiteSpace(rel))
            throw new InvalidDataException(fieldName + " 路径为空。");
        var normalized = rel.Trim().Replace('\\', '/');
        if (normalized.Length == 0 || normalized.IndexOf('\0') >= 0 || normalized.Any(char.IsControl))
            throw new InvalidDataException(fieldName + " 路径含空段或控制字符。path=" + rel);
        if (Path.IsPathRooted(normalized)
            || normalized.StartsWith("/", StringComparison.Ordinal)
            || normalized.IndexOf(':') >= 0)
        {
            throw new InvalidDataException(fieldName + " 拒绝绝对路径/盘符/ADS。path=" + rel);
        }

        var parts = normalized.Split('/', StringSplitOptions.None);
        foreach (var part in parts)
        {
            if (part.Length == 0 || part == "." || part == "..")
                throw new InvalidDataException(fieldName + " 路径含空段或越界段。path=" + rel);
        }

        return string.Join('/', parts);
    }

    private static ZipArchiveEntry? FindManifestEntry(ZipArchive archive)
    {
        foreach (var entry in archive.Entries)
        {
            // Matches only at the archive root, ignoring leading slashes and case, and returns the
            // first hit, so /Program_Manifest.json is also accepted.
            var n = entry.FullName.Replace('\\', '/').TrimStart('/');
            if (string.Equals(n, ManifestEntryName, StringComparison.OrdinalIgnoreCase))
                return entry;
        }

        return null;
    }

    private static string NormalizeEntryRelativePath(ZipArchiveEntry entry)
    {
        var n = entry.FullName.Replace('\\', '/');
        // An empty Name or a trailing slash marks a directory entry; returning empty tells the
        // caller to skip it.
        if (string.IsNullOrEmpty(entry.Name) || n.EndsWith('/'))
            return string.Empty;
        return n.TrimStart('/');
    }

    private static bool IsControlEntry(string relativeForwardSlash)
    {
        var rel = relativeForwardSlash.Replace('\\', '/').Trim().ToLowerInvariant();
        // Lower-casing makes the check ignore case, and the names match only at the root, so
        // sub/installed.json is treated as an ordinary file.
        return rel == ManifestEntryName || rel == "installed.json" || rel == "pending-update.json";
    }

    private static IReadOnlyList<ManifestFileEntry> ParseFiles(string manifestJson)
    {
        using var doc = JsonDocument.Parse(manifestJson);
        if (!doc.RootElement.TryGetProperty("files", out var filesEl)
            || filesEl.ValueKind != JsonValueKind.Array)
        {
            throw new InvalidDataException("program_manifest.json 缺少 files[] 数组。");
        }

        var list = new List<ManifestFileEntry>();
        var seenOrdinal = new HashSet<string>(StringComparer.Ordinal);
        var seenOrdinalIgnoreCase = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in filesEl.EnumerateArray())
        {
            // Non-object items in files[] are ignored silently rather than rejected.
            if (item.ValueKind != JsonValueKind.Object) continue;
            var path = item.TryGetProperty("path", out var p) ? p.GetString() : null;
            var sha = item.TryGetProperty("sha256", out var s) ? s.GetString() : null;
            var safe = NormalizeSafeRelativePath(path, "program_manifest.json path");

            // The zip scan excludes control and skipped paths, so a manifest that lists one is
            // rejected outright.
            if (IsControlEntry(safe) || ProgramPackageExtractor.ShouldSkipEntry(safe))
                throw new InvalidDataException("program_manifest.json files[] 不得登记控制文件/skip 项。path=" + safe);
            if (string.IsNullOrWhiteSpace(sha))
                throw new InvalidDataException("program_manifest.json 缺少 sha256。path=" + safe);
            if (!seenOrdinal.Add(safe))
                throw new InvalidDataException("program_manifest.json files[] 重复 path。path=" + safe);
            if (!seenOrdinalIgnoreCase.Add(safe))
                throw new InvalidDataException("program_manifest.json files[] 大小写冲突。path=" + safe);
            // Only the hash is trimmed; its hex case is kept, and later comparisons ignore case.
            list.Add(new ManifestFileEntry(safe, sha.Trim()));
        }

        return list;
    }

    private static string Sha256Entry(ZipArchiveEntry entry)
    {
        using var stream = entry.Open();
        using var ms = new MemoryStream();
        stream.CopyTo(ms);
        return Convert.ToHexString(SHA256.HashData(ms.ToArray())).ToLowerInvariant();
    }
}
