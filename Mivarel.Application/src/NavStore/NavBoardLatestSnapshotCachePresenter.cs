/*
 * Lets a decoded board.latest.bin snapshot be reused. The cache key pairs the file path with the
 * universe key, and the fingerprint records the file's length and UTC write time. TryHit accepts a
 * cached snapshot only when both fingerprints are non-empty and equal.
 */
using System;
using System.IO;
using System.Globalization;

namespace Mivarel.Application.NavStore;

/// <summary>内置板块首页快照按 (board.latest.bin 路径, 宇宙键) 复用解码结果（内存 util 缓存）。</summary>
public static class NavBoardLatestSnapshotCachePresenter
{
    public static string BuildCacheKey(string? boardPath, string? universeKey)
    {
        var path = boardPath ?? string.Empty;
        var universe = universeKey ?? string.Empty;
        // Null parts become empty, so the key always contains the "|" separator.
        return path + "|" + universe;
    }

    public static string BuildFileFingerprint(string? boardPath)
    {
        if (string.IsNullOrWhiteSpace(boardPath) || !File.Exists(boardPath))
        {
            // A missing file gives an empty fingerprint, which TryHit never counts as a hit.
            return string.Empty;
        }

        var fi = new FileInfo(boardPath);
        return fi.Length.ToString(CultureInfo.InvariantCulture) + ":" + fi.LastWriteTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture);
    }

    public static bool TryHit(string? cachedFingerprint, string currentFingerprint, bool hasSnapshot)
    {
        return hasSnapshot
            && !string.IsNullOrEmpty(cachedFingerprint)
            && !string.IsNullOrEmpty(currentFingerprint)
            && string.Equals(cachedFingerprint, currentFingerprint, StringComparison.Ordinal);
    }
}
