/*
 * Finds the newest winui_full_*.zip package in a folder, checks its SHA-256 against a sibling
 * .meta.json, and hands extraction to ProgramInstallTransaction in fresh or resume mode.
 * ShouldSkipEntry defines which archive paths are never installed: user data, logs, publish,
 * config, the app.prev folder and .pdb files. ProgramZipManifestGate also calls it, so the
 * manifest check and the archive scan agree on the same excluded set. Sha256File produces
 * lowercase hex, and every comparison against a stored hash ignores case.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
namespace Mivarel.WinUiSetup;

public static class ProgramPackageExtractor
{
    public const string AppPrevFolderName = "app.prev";

    /// <summary>
    /// Returns null when the folder does not exist; otherwise every file matching the package
    /// pattern goes to SetupVersionOrder.SelectLatestFullZipPath, which picks the result.
    /// </summary>
    public static string? FindFullZip(string searchDirectory)
    {
        if (!Directory.Exists(searchDirectory))
            return null;

        var files = Directory.GetFiles(searchDirectory, "winui_full_*.zip");
        return SetupVersionOrder.SelectLatestFullZipPath(files);
    }

    /// <summary>
    /// Example: a path ending in winui_full_1.2.3.zip becomes winui_full_1.2.3 once the extension
    /// is stripped, then 1.2.3; a name without the prefix falls back to 0.0.0.
    /// </summary>
    public static string InferVersionFromZipFileName(string zipPath)
    {
        var name = Path.GetFileNameWithoutExtension(zipPath);
        if (name.StartsWith("winui_full_", StringComparison.OrdinalIgnoreCase))
            return name.Substring("winui_full_".Length);

        return "0.0.0";
    }

    public static void EnsureShaMatchesMeta(string zipPath)
    {
        var dir = Path.GetDirectoryName(zipPath);
        if (string.IsNullOrEmpty(dir))
            throw new InvalidOperationException("无法解析程序包目录，无法校验 SHA。");

        // The metadata sits next to the zip under the same base name, so winui_full_1.2.3.zip
        // pairs with winui_full_1.2.3.meta.json; a missing file is a hard error, not a skipped
        // check.
        var metaPath = Path.Combine(dir, Path.GetFileNameWithoutExtension(zipPath) + ".meta.json");
        if (!File.Exists(metaPath))
        {
            throw new InvalidOperationException(
                $"缺少程序包元数据 {Path.GetFileName(metaPath)}（首装禁止无 SHA 安装）。");
        }

        using var doc = JsonDocument.Parse(File.ReadAllText(metaPath));
        if (!doc.RootElement.TryGetProperty("zip_sha256", out var shaEl))
            throw new InvalidOperationException("程序包 meta 缺少 zip_sha256。");

        // A JSON null or whitespace-only value becomes empty and is rejected below, so a package
        // can never pass with a blank hash.
        var expected = (shaEl.GetString() ?? string.Empty).Trim();
        if (expected.Length == 0)
            throw new InvalidOperationException("程序包 meta 的 zip_sha256 为空。");

        var actual = Sha256File(zipPath);
        // The comparison ignores case because the computed hash is lowercase while the meta value
        // may be in upper or mixed case.
        if (!string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(
                $"程序包 SHA256 不匹配。期望 {expected}，实际 {actual}。");
        }
    }

    public static void EnsureShaMatchesMetaIfPresent(string zipPath)
    {
        // Calls the strict check unchanged, so a missing meta file throws here as well.
        EnsureShaMatchesMeta(zipPath);
    }

    /// <summary>兼容入口；生产安装走 <see cref="ProgramInstallTransaction"/>。</summary>
    public static ExtractResult ExtractTo(
        string zipPath,
        string installDir,
        CancellationToken cancellationToken = default,
        IProgress<double>? progress = null)
    {
        var tx = new ProgramInstallTransaction(null, null, true, false);
        return tx.Run(ProgramInstallMode.Fresh, zipPath, installDir, cancellationToken, progress);
    }

    public static ExtractResult ResumeExtractTo(
        string zipPath,
        string installDir,
        CancellationToken cancellationToken = default,
        IProgress<double>? progress = null)
    {
        var tx = new ProgramInstallTransaction(null, null, true, false);
        return tx.Run(ProgramInstallMode.Resume, zipPath, installDir, cancellationToken, progress);
    }

    internal static void WriteInstalledJsonPublic(string installDir, string version, int fileCount)
    {
        WriteInstalledJson(installDir, version, fileCount);
    }

    /// <summary>
    /// Only the first segment is tested against the excluded folder names, so data/x.db is skipped
    /// but lib/data/x.db is not. A .pdb last segment is skipped at any depth, and a path with no
    /// non-empty segments, such as "/", counts as skipped.
    /// </summary>
    internal static bool ShouldSkipEntry(string relativeForwardSlash)
    {
        var parts = relativeForwardSlash.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return true;

        var top = parts[0];
        if (top.Equals("data", StringComparison.OrdinalIgnoreCase) ||
            top.Equals("logs", StringComparison.OrdinalIgnoreCase) ||
            top.Equals("publish", StringComparison.OrdinalIgnoreCase) ||
            top.Equals("config", StringComparison.OrdinalIgnoreCase) ||
            top.Equals(AppPrevFolderName, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (parts[^1].EndsWith(".pdb", StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }

    public static string Sha256File(string path)
    {
        using var stream = File.OpenRead(path);
        return Convert.ToHexString(SHA256.HashData(stream)).ToLowerInvariant();
    }

    private static void WriteInstalledJson(string installDir, string version, int fileCount)
    {
        InstalledPackageMeta.Write(installDir, version, "full", "mivarel_setup", fileCount);
    }

    public sealed record ExtractResult(
        string Version,
        string ZipPath,
        int FileCount,
        int BackedUpFileCount);
}
