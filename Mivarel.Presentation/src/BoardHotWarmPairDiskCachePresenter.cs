/*
 * Decides when the board warm-pair disk cache is read or written, and where its file lives.
 * Caching is on unless the MIVAREL88_BOARD_WARM_DISK_CACHE variable is exactly "0". Loading also
 * needs an active version and an available store, and saving needs an active version and a binary
 * pair.
 */
using System.IO;

namespace Mivarel.Presentation;

/// <summary>
/// Решение о чтении/записи <c>.wbp</c>.
/// Кэш лежит в <c>%LOCALAPPDATA%\MIVAREL88\cache\board-warm\</c>.
/// </summary>
public static class BoardHotWarmPairDiskCachePresenter
{
    public const string CacheFolderName = "board-warm";
    public const string FileExtension = ".wbp";

    public static bool IsEnabled =>
        !string.Equals(
            Environment.GetEnvironmentVariable("MIVAREL88_BOARD_WARM_DISK_CACHE"),
            "0",
            StringComparison.Ordinal);

    public static bool ShouldTryLoad(bool enabled, bool hasActiveVersion, bool storeAvailable) =>
        enabled && hasActiveVersion && storeAvailable;

    public static bool ShouldSaveAfterWarm(bool enabled, bool hasActiveVersion, bool pairIsBinary) =>
        enabled && hasActiveVersion && pairIsBinary;

    public static string ResolveCacheFilePath(string localAppDataRoot, string activeVersion)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(localAppDataRoot);
        ArgumentException.ThrowIfNullOrWhiteSpace(activeVersion);
        // The trimmed version becomes the file name, with each invalid file-name character
        // replaced by '_', so " a/b " gives "a_b.wbp".
        var safe = activeVersion.Trim();
        foreach (var c in Path.GetInvalidFileNameChars())
            safe = safe.Replace(c, '_');

        return Path.Combine(
            localAppDataRoot,
            "MIVAREL88",
            "cache",
            CacheFolderName,
            safe + FileExtension);
    }

    /// <summary>
    /// Comparison ignores surrounding whitespace and case, and a blank value on either side never
    /// matches.
    /// </summary>
    public static bool IsVersionMatch(string? stored, string expected) =>
        !string.IsNullOrWhiteSpace(stored)
        && !string.IsNullOrWhiteSpace(expected)
        && string.Equals(stored.Trim(), expected.Trim(), StringComparison.OrdinalIgnoreCase);
}
