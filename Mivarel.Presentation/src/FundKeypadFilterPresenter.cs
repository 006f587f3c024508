/*
 * Filters a prebuilt list of keypad entries against typed text and ranks each hit by where the
 * query first appears. Filter calls FindMatchRank on every entry in list order. FindMatchRank
 * checks the entry's fields in a fixed order and returns the match position from the first field
 * that contains the query. Rank-0 hits go straight into the result, while later ranks wait in
 * per-rank buckets that are appended afterwards in ascending rank. SameCodes and IsCodePrefix
 * compare two result lists by Code only, position by position.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 多库键入过滤的纯函数实现；不依赖任何宿主类型，方便单测和复用。
/// 输出按“命中位置”稳定排序：命中位置越靠前越优先，同档保持目录顺序。
/// </summary>
public static class FundKeypadFilterPresenter
{
    /// <summary>首屏候选上限。</summary>
    public const int MaxRenderItems = 80;

    /// <summary>
    /// Marks a miss from FindRank and FindMatchRank, and Filter skips any negative rank.
    /// </summary>
    private const int NoRank = -1;

    /// <summary>
    /// 过滤 entries 至 input。空输入返回 entries 的前 <see cref="MaxRenderItems"/> 条（保留原始顺序，调用方先排好）。
    /// 匹配档位为查询串在 code / 拼音 / 名称 / 提示 / 类别中首个命中字段里的起始位置；同档按目录顺序（即 index 升序）。
    /// 命中池整体大于 <see cref="MaxRenderItems"/> 时截断。
    /// </summary>
    public static IReadOnlyList<FundKeypadEntry> Filter(IReadOnlyList<FundKeypadEntry> entries, string input)
    {
        if (entries.Count == 0)
        {
            return Array.Empty<FundKeypadEntry>();
        }

        // Null input becomes empty and surrounding whitespace is dropped, so "  ab " searches for
        // "AB" and whitespace-only input takes the empty-query path.
        var query = (input ?? string.Empty).Trim().ToUpperInvariant();
        if (query.Length == 0)
        {
            var take = Math.Min(entries.Count, MaxRenderItems);
            var empty = new List<FundKeypadEntry>(take);
            for (var index = 0; index < take; index++)
            {
                empty.Add(entries[index]);
            }
            return empty;
        }

        // Capacity is capped at the render limit because the rank-0 list never grows past it.
        var match = new List<FundKeypadEntry>(Math.Min(entries.Count, MaxRenderItems));
        List<FundKeypadEntry>[]? buckets = null;

        // 单次线性扫描 + 桶化：rank=0（开头命中）直接收下去；其余按 rank 进临时桶。
        for (var index = 0; index < entries.Count; index++)
        {
            var entry = entries[index];
            var rank = FindMatchRank(entry, query);
            if (rank == 0)
            {
                if (match.Count < MaxRenderItems)
                {
                    match.Add(entry);
                }
                // Once the 80th rank-0 hit is added, the remaining entries are never scanned and
                // any buckets already filled are discarded, since every rank-0 hit outranks them.
                if (match.Count >= MaxRenderItems)
                {
                    // 第 0 档候选已经填满上限，剩余档位无法再挤进来，可以安全提前停止扫描。
                    return match;
                }
                continue;
            }

            // rank=NoRank（未命中）不入桶；超出桶范围的 rank 会先扩容桶数组。
            if (rank < 0)
            {
                continue;
            }

            // Buckets are allocated only when a non-zero rank appears. The rank is a position in
            // the matched field, not in the query, so it can exceed the query length. For query
            // "AB" the array covers slots 0..2, and a hit at position 5 of a name grows it to
            // length 6, with new lists for slots 3..5.
            buckets ??= CreateHigherBuckets(query.Length);
            if (rank >= buckets.Length)
            {
                var oldLength = buckets.Length;
                Array.Resize(ref buckets, rank + 1);
                for (var extra = oldLength; extra <= rank; extra++)
                {
                    buckets[extra] = new List<FundKeypadEntry>();
                }
            }

            var bucket = buckets[rank];
            // Each bucket keeps at most 80 entries, which is enough to fill the result alone.
            // Entries arrive in list order, so each bucket stays in list order.
            if (bucket.Count < MaxRenderItems)
            {
                bucket.Add(entry);
            }
        }

        // 没有高档候选，直接返回第 0 档。
        if (buckets is null)
        {
            return match;
        }

        // 先放第 0 档，再按档位升序补齐到上限。
        var combined = new List<FundKeypadEntry>(MaxRenderItems);
        combined.AddRange(match);

        // Ranks are visited upward from 1 so lower positions win, and slot 0 of the bucket array
        // is never filled, so it must be skipped.
        for (var rank = 1; rank < buckets.Length && combined.Count < MaxRenderItems; rank++)
        {
            var bucket = buckets[rank];
            for (var index = 0; index < bucket.Count && combined.Count < MaxRenderItems; index++)
            {
                combined.Add(bucket[index]);
            }
        }

        return combined;
    }

    private static List<FundKeypadEntry>[] CreateHigherBuckets(int queryLength)
    {
        // 桶 0 永远不用（rank=0 已经在线性扫描阶段直接收下），从 1 起按 rank 单调递增。
        var buckets = new List<FundKeypadEntry>[queryLength + 1];
        for (var rank = 1; rank <= queryLength; rank++)
        {
            buckets[rank] = new List<FundKeypadEntry>(64);
        }
        return buckets;
    }

    /// <summary>
    /// Equal when both lists have the same length and the same Code at each position, compared
    /// ordinally. Other fields are ignored, and the same instance counts as equal without a scan.
    /// </summary>
    public static bool SameCodes(IReadOnlyList<FundKeypadEntry> left, IReadOnlyList<FundKeypadEntry> right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left.Count != right.Count)
        {
            return false;
        }

        for (var index = 0; index < left.Count; index++)
        {
            if (!string.Equals(left[index].Code, right[index].Code, StringComparison.Ordinal))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>left.Codes[0..right.Count) 与 right.Codes 一一对应相等则返回 true。</summary>
    public static bool IsCodePrefix(IReadOnlyList<FundKeypadEntry> left, IReadOnlyList<FundKeypadEntry> right)
    {
        // A longer right list can never be a prefix, while an empty right list is a prefix of any
        // left list.
        if (right.Count > left.Count)
        {
            return false;
        }

        for (var index = 0; index < right.Count; index++)
        {
            if (!string.Equals(left[index].Code, right[index].Code, StringComparison.Ordinal))
            {
                return false;
            }
        }

        return true;
    }

    public static int FindMatchRank(FundKeypadEntry entry, string query)
    {
        // Field order decides the rank: an entry whose code contains the query at position 3 gets
        // rank 3 even if its name starts with the query, because later fields are read only after
        // a miss.
        var rank = FindRank(entry.Code, query);
        if (rank == NoRank)
        {
            rank = FindRank(entry.PinyinAbbreviation, query);
        }
        if (rank == NoRank && !string.IsNullOrEmpty(entry.PinyinFull))
        {
            rank = FindRank(entry.PinyinFull, query);
        }

        if (rank == NoRank && entry.PinyinAlternateKeys.Count > 0)
        {
            var alternates = entry.PinyinAlternateKeys;
            for (var index = 0; index < alternates.Count && rank == NoRank; index++)
            {
                rank = FindRank(alternates[index], query);
            }
        }

        if (rank == NoRank)
        {
            rank = FindRank(entry.Name, query);
        }

        if (rank == NoRank && !string.IsNullOrWhiteSpace(entry.SecondaryHint))
        {
            rank = FindRank(entry.SecondaryHint, query);
        }

        if (rank == NoRank)
        {
            rank = FindRank(entry.KindLabel, query);
        }
        return rank;
    }

    private static int FindRank(string? source, string query)
    {
        if (string.IsNullOrEmpty(source))
        {
            return NoRank;
        }

        var index = source.IndexOf(query, StringComparison.OrdinalIgnoreCase);
        return index < 0 ? NoRank : index;
    }
}
