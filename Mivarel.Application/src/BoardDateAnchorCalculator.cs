/*
 * Derives a board's current date and previous working date from per-row date values.
 * ResolveLatestDateText takes the ordinal maximum of usable date texts.
 * ResolveMajorityPrevDateText and ResolveMajorityPrevTradeDate pick the most frequent previous
 * date and break ties toward the larger value. IsUsableDateText is the shared filter, and
 * IsDoubleDateComparable checks a page's date pair against a board's pair.
 */
namespace Mivarel.Application;

/// <summary>榜单「同一天溯源」：用已写入的本页 latest_date / prev_date 归纳今日与上一工作日权威。</summary>
public static class BoardDateAnchorCalculator
{
    /// <summary>今日（取 MAX）。空表返回 null。</summary>
    public static string? ResolveLatestDateText(IEnumerable<string?> latestDates)
    {
        string? max = null;
        foreach (var raw in latestDates)
        {
            if (!IsUsableDateText(raw))
            {
                continue;
            }

            // Ordinal comparison picks the character-wise largest string. That matches
            // chronological order only for fixed-width text with the most significant part first.
            if (max is null || string.CompareOrdinal(raw, max) > 0)
            {
                max = raw;
            }
        }

        return max;
    }

    /// <summary>上一工作日（同今日行 prev_date 众数，平局取较大标签）。</summary>
    public static string? ResolveMajorityPrevDateText(string? latestDateText, IEnumerable<string?> prevDatesForLatestRows)
    {
        // latestDateText only gates the call. It is never compared with the prev dates, which are
        // counted exactly as given.
        if (!IsUsableDateText(latestDateText))
        {
            return null;
        }

        var counts = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var raw in prevDatesForLatestRows)
        {
            if (!IsUsableDateText(raw))
            {
                continue;
            }

            counts[raw!] = counts.TryGetValue(raw!, out var n) ? n + 1 : 1;
        }

        string? best = null;
        var bestCount = 0;
        foreach (var (key, count) in counts)
        {
            // The highest count wins, and equal counts go to the ordinally larger text, so the
            // result does not depend on dictionary order. Two usable labels seen 3 times each
            // return the larger one.
            if (count > bestCount
                || (count == bestCount && best is not null && string.CompareOrdinal(key, best) > 0))
            {
                bestCount = count;
                best = key;
            }
        }

        return best;
    }

    /// <summary>DB trade_date 版（同 REST anchorAtCurrent）。</summary>
    public static int? ResolveMajorityPrevTradeDate(int latestTradeDate, IEnumerable<(int TradeDate, int? PrevTradeDate)> rows)
    {
        if (latestTradeDate <= 0)
        {
            return null;
        }

        var counts = new Dictionary<int, int>();
        foreach (var (td, prev) in rows)
        {
            // Only rows on the latest trade date with a positive previous date are counted.
            if (td != latestTradeDate || prev is null or <= 0)
            {
                continue;
            }

            counts[prev.Value] = counts.TryGetValue(prev.Value, out var n) ? n + 1 : 1;
        }

        var best = 0;
        var bestCount = 0;
        foreach (var (prev, count) in counts)
        {
            // Uses the same rule as the text version: counts {101:2, 103:2, 99:1} give 103. When
            // no rows are counted, best stays 0 and null is returned.
            if (count > bestCount || (count == bestCount && prev > best))
            {
                bestCount = count;
                best = prev;
            }
        }

        return best > 0 ? best : null;
    }

    public static bool IsUsableDateText(string? text)
    {
        // Null, whitespace, the --- placeholder and anything shorter than 8 characters count as
        // missing.
        if (string.IsNullOrWhiteSpace(text) || text == "---")
        {
            return false;
        }

        return text.Length >= 8;
    }

    /// <summary>①一手点对齐：本页三列日期标签与榜单 Anchor 均非空且相等。</summary>
    public static bool IsDoubleDateComparable(
        string? latestDate,
        string? prevDate,
        string? boardLatest,
        string? boardPrevious)
    {
        return IsUsableDateText(latestDate)
            && IsUsableDateText(prevDate)
            && IsUsableDateText(boardLatest)
            && IsUsableDateText(boardPrevious)
            && string.Equals(latestDate, boardLatest, StringComparison.Ordinal)
            && string.Equals(prevDate, boardPrevious, StringComparison.Ordinal);
    }
}
