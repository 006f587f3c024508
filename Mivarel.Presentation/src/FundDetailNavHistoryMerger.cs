/*
 * Combines two batches of NAV board rows into one list with one row per trade date, and reads
 * trade-date bounds from such a list. Every method parses each row's LatestDate text. Rows with a
 * blank date, or a date that does not parse, are skipped. The merge turns dates into yyyy-MM-dd
 * keys. The bound and collection methods turn dates into yyyyMMdd integers and also skip years
 * before 1990.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// Merges incrementally fetched NAV history rows keyed by their normalized trade date
/// (rows from the existing list win over older ones) and resolves trade-date bounds.
/// </summary>
public static class FundDetailNavHistoryMerger
{
    /// <summary>
    /// Either input may be null. The result is in ascending date order, and for a duplicate date
    /// the row from existing replaces the one from older.
    /// </summary>
    public static IReadOnlyList<NavBoardRow> MergeByLatestDate(
        IReadOnlyList<NavBoardRow>? existing,
        IReadOnlyList<NavBoardRow>? older)
    {
        // The keys are fixed-width yyyy-MM-dd strings, so ordinal order here is calendar order.
        var merged = new SortedDictionary<string, NavBoardRow>(StringComparer.Ordinal);
        if (older is not null)
        {
            foreach (var row in older)
            {
                var key = NormalizeLatestDate(row.LatestDate);
                if (key.Length != 0)
                {
                    merged[key] = row;
                }
            }
        }

        // Existing runs second on purpose: assigning to the same key overwrites the older row.
        if (existing is not null)
        {
            foreach (var row in existing)
            {
                var key = NormalizeLatestDate(row.LatestDate);
                if (key.Length != 0)
                {
                    merged[key] = row;
                }
            }
        }

        return merged.Values.ToArray();
    }

    /// <summary>
    /// The SortedSet drops duplicate dates and keeps them ascending. The result is empty when no
    /// row has a usable date.
    /// </summary>
    public static IReadOnlyList<int> CollectSortedTradeDateYmds(IReadOnlyList<NavBoardRow>? rows)
    {
        if (rows is null || rows.Count == 0)
        {
            return [];
        }

        var set = new SortedSet<int>();
        foreach (var row in rows)
        {
            if (TryLatestDateToYmd(row.LatestDate, out var ymd))
            {
                set.Add(ymd);
            }
        }

        return set.Count == 0 ? [] : set.ToArray();
    }

    public static int ResolveEarliestTradeDateYmd(IReadOnlyList<NavBoardRow> rows)
    {
        if (rows.Count == 0)
        {
            return 0;
        }

        // int.MaxValue marks "nothing parsed" and is turned into 0 below.
        var min = int.MaxValue;
        foreach (var row in rows)
        {
            if (TryLatestDateToYmd(row.LatestDate, out var ymd) && ymd < min)
            {
                min = ymd;
            }
        }

        return min != int.MaxValue ? min : 0;
    }

    /// <summary>
    /// Latest trade date (yyyyMMdd) among the rows; 0 when none parses.
    /// </summary>
    public static int ResolveLatestTradeDateYmd(IReadOnlyList<NavBoardRow> rows)
    {
        if (rows.Count == 0)
        {
            return 0;
        }

        // Starting at 0 means that a list where no date parses returns 0.
        var max = 0;
        foreach (var row in rows)
        {
            if (TryLatestDateToYmd(row.LatestDate, out var ymd) && ymd > max)
            {
                max = ymd;
            }
        }

        return max;
    }

    private static string NormalizeLatestDate(string? latestDate)
    {
        if (string.IsNullOrWhiteSpace(latestDate))
        {
            return string.Empty;
        }

        // No culture is passed, so TryParse uses the current culture.
        return DateTime.TryParse(latestDate.Trim(), out var value)
            ? value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            : string.Empty;
    }

    private static bool TryLatestDateToYmd(string? latestDate, out int ymd)
    {
        ymd = 0;
        if (string.IsNullOrWhiteSpace(latestDate))
        {
            return false;
        }

        if (!DateTime.TryParse(latestDate.Trim(), out var dt))
        {
            return false;
        }

        // Year×10000 + month×100 + day gives an integer that compares in calendar order. A result
        // below 19900101 is rejected even though ymd is already set.
        ymd = dt.Year * 10000 + dt.Month * 100 + dt.Day;
        return ymd >= 19900101;
    }
}
