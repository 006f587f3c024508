/*
 * Loads the appearance settings file synchronously, normalizes it, and reuses the last result
 * while the path, file length and last-write time all match. The four cached fields are only read
 * or written together under Gate. The file check and JSON parse run outside the lock, so two
 * callers can parse the same file at once, and the later write wins.
 */
using System.Text.Json;

namespace Mivarel.Application.Ui;

/// <summary>
/// 磁盘字节快路径：与异步版共用 <see cref="UiAppearanceJsonContext"/>。
/// 同 (path, length, mtime) 用上次已 normalize 的实例。
/// </summary>
public static class UiAppearanceSyncLoader
{
    private static readonly object Gate = new();
    private static string? CachedPath;
    private static long CachedLength;
    private static long CachedMtimeUtcTicks;
    private static UiAppearanceSettings? CachedNormalized;

    public static UiAppearanceSettings LoadNormalized(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        if (!File.Exists(path))
        {
            // A missing file returns the defaults without touching the cache.
            return UiAppearanceSettings.Default;
        }

        var fi = new FileInfo(path);
        var len = fi.Length;
        var ticks = fi.LastWriteTimeUtc.Ticks;

        lock (Gate)
        {
            if (CachedNormalized is not null
                && string.Equals(CachedPath, path, StringComparison.OrdinalIgnoreCase)
                && CachedLength == len
                && CachedMtimeUtcTicks == ticks)
            {
                return CachedNormalized;
            }
        }

        // A file containing JSON null deserializes to null and normalizes to Default. Malformed
        // JSON throws here and leaves the cache unchanged.
        var parsed = JsonSerializer.Deserialize(File.ReadAllBytes(path), UiAppearanceJsonContext.Default.UiAppearanceSettings);
        var normalized = UiAppearanceSettings.Normalize(parsed);

        lock (Gate)
        {
            CachedPath = path;
            CachedLength = len;
            CachedMtimeUtcTicks = ticks;
            CachedNormalized = normalized;
        }

        return normalized;
    }

    /// <summary>
    /// 保存路径把数据写完之后调一次：让下一次 LoadNormalized 不会误命中 cache（虽然 mtime 已经变了，
    /// 但显式失效更清晰，并避免文件 system 时钟回退造成的极端漏判）。
    /// </summary>
    public static void Invalidate()
    {
        lock (Gate)
        {
            CachedPath = null;
            CachedLength = 0;
            CachedMtimeUtcTicks = 0;
            CachedNormalized = null;
        }
    }
}
