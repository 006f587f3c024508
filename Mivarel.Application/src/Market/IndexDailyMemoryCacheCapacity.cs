/*
 * Decides which cached codes to evict. ResolveRemoveCount gives how many entries are over the
 * limit, and SelectEvictionCodes picks that many codes with the oldest access ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Application.Market;

/// <summary>指数日线进程内存缓存 LRU 淘汰（纯逻辑）。</summary>
public static class IndexDailyMemoryCacheCapacity
{
    /// <summary>未给出有效上限时使用的默认 code 数上限。</summary>
    public const int DefaultMaxCodeEntries = 64;

    /// <summary>按 LRU 时间戳升序取前 removeCount 个淘汰 code。</summary>
    public static IReadOnlyList<string> SelectEvictionCodes(
        IReadOnlyList<(string Code, long LastAccessUtcTicks)> entries,
        int removeCount)
    {
        // Empty input or a non-positive count returns an empty array.
        if (entries.Count == 0 || removeCount <= 0)
        {
            return Array.Empty<string>();
        }

        int take = Math.Min(removeCount, entries.Count);
        // Oldest ticks come first, and ties are broken by code (case-insensitive) so the result is
        // deterministic.
        return entries
            .OrderBy(e => e.LastAccessUtcTicks)
            .ThenBy(e => e.Code, StringComparer.OrdinalIgnoreCase)
            .Take(take)
            .Select(e => e.Code)
            .ToArray();
    }

    /// <summary>超出上限时需淘汰的 code 数。</summary>
    public static int ResolveRemoveCount(int currentCount, int maxCodeEntries)
    {
        // A non-positive max falls back to 64; for example, 70 entries with a max of 0 gives 6 to
        // remove.
        int limit = maxCodeEntries > 0 ? maxCodeEntries : DefaultMaxCodeEntries;
        return Math.Max(0, currentCount - limit);
    }
}
