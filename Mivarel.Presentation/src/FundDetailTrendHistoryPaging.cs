/*
 * Computes the yyyymmdd date ranges the trend chart loads: an initial window up to three years
 * before the latest trade date, two-year older pages stepping back from the earliest loaded date,
 * a tail catch-up range, and chunks of at most 800 days for remote fetches. Every input date goes
 * through TryYmdToDate, so bad dates end as false, an empty result or a fallback rather than an
 * exception. Nothing is stored here; callers keep the setup bound and the earliest loaded date and
 * pass them back in on each call.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Pure window/page math for the detail trend chart, including remote-unified 3y/2y ranges.
/// </summary>
public static class FundDetailTrendHistoryPaging
{
    public const int InitialWindowYears = 3;
    public const int OlderPageYears = 2;
    /// <summary>
    /// A page request fires once the first visible bar index is 12 or lower.
    /// </summary>
    public const int NearOldestBarThreshold = 12;
    public const int RemoteMaxSpanDays = 800;

    /// <summary>
    /// Remote-first initial window: [latest trade date − 3y, latest]. Intersects <paramref name="setupFromTradeDate"/>
    /// when a creation anchor is known; falls back to setup/1990 open-ended when latest is unknown.
    /// </summary>
    public static int ResolveInitialFromTradeDate(int setupFromTradeDate, int toTradeDate)
    {
        // Without a usable latest date the window is open-ended: it starts at the setup date, or
        // at 19900101 when setup is unknown.
        if (toTradeDate <= 0)
            return setupFromTradeDate <= 0 ? 19900101 : setupFromTradeDate;

        if (!TryYmdToDate(toTradeDate, out var toDate))
            return setupFromTradeDate <= 0 ? 19900101 : setupFromTradeDate;

        var rollingFrom = ToTradeDateInt(toDate.AddYears(-InitialWindowYears));
        // For example, latest 20240315 gives 20210315, but a setup date of 20220101 raises the
        // start to 20220101.
        if (setupFromTradeDate > 0 && rollingFrom < setupFromTradeDate)
            return setupFromTradeDate;

        return rollingFrom;
    }

    public static bool TryResolveOlderPage(
        int setupFromTradeDate,
        int earliestLoadedTradeDate,
        out int fromTradeDate,
        out int toTradeDate)
    {
        fromTradeDate = 0;
        toTradeDate = 0;
        if (earliestLoadedTradeDate <= 0)
            return false;

        if (!TryYmdToDate(earliestLoadedTradeDate, out var earliestDate))
            return false;

        // For example, earliest 20210315 with setup 20200101 gives the range 20200101..20210314; a
        // setup value that is not a valid date is ignored.
        var olderTo = earliestDate.AddDays(-1);
        if (olderTo.Year < 1990)
            return false;

        var olderFrom = olderTo.AddYears(-OlderPageYears);
        if (setupFromTradeDate > 0 && TryYmdToDate(setupFromTradeDate, out var setupDate))
        {
            if (olderFrom < setupDate)
                olderFrom = setupDate;
            // A page that ends before setup means everything from setup onward is already loaded.
            if (olderTo < setupDate)
                return false;
        }

        fromTradeDate = ToTradeDateInt(olderFrom);
        toTradeDate = ToTradeDateInt(olderTo);
        return fromTradeDate > 0 && toTradeDate > 0 && fromTradeDate <= toTradeDate;
    }

    public static bool TryAdvancePastEmptyOlderPage(
        int setupFromTradeDate,
        int emptyPageFromTradeDate,
        out int newEarliestLoadedTradeDate,
        out bool shouldMarkFullyLoaded)
    {
        newEarliestLoadedTradeDate = 0;
        shouldMarkFullyLoaded = false;

        if (emptyPageFromTradeDate <= 0 || !TryYmdToDate(emptyPageFromTradeDate, out _))
            return false;

        // The marker moves to the empty page's start, so the next request steps further back
        // instead of repeating it. Paging ends when the page reached setup or when no older page
        // resolves; for example, an empty page from 19900101 would leave an end of 19891231, below
        // the floor.
        newEarliestLoadedTradeDate = emptyPageFromTradeDate;
        if (setupFromTradeDate > 0 && emptyPageFromTradeDate <= setupFromTradeDate)
        {
            shouldMarkFullyLoaded = true;
            return true;
        }

        if (!TryResolveOlderPage(setupFromTradeDate, emptyPageFromTradeDate, out _, out _))
            shouldMarkFullyLoaded = true;

        return true;
    }

    public static bool ShouldRequestOlderPage(int visibleStart)
        => visibleStart <= NearOldestBarThreshold;

    public static bool TryResolveTailCatchUpRange(
        int localTailTradeDate,
        int latestKnownTradeDate,
        out int fromTradeDate,
        out int toTradeDate)
    {
        fromTradeDate = 0;
        toTradeDate = 0;
        // For example, tail 20240310 and latest 20240315 give 20240311..20240315; there is no
        // range unless the latest date is strictly later.
        if (!TryYmdToDate(localTailTradeDate, out var localTail)
            || !TryYmdToDate(latestKnownTradeDate, out var latest)
            || latest <= localTail)
            return false;

        var start = localTail.AddDays(1);
        if (start > latest)
            return false;

        fromTradeDate = ToTradeDateInt(start);
        toTradeDate = ToTradeDateInt(latest);
        return true;
    }

    /// <summary>
    /// Splits an inclusive calendar range into consecutive remote chunks each spanning at most
    /// <paramref name="maxSpanDays"/> days. Chunks are ordered oldest-first so callers can append
    /// series without reordering.
    /// </summary>
    public static IReadOnlyList<(int FromTradeDate, int ToTradeDate)> SplitRemoteFetchRanges(
        int fromTradeDate,
        int toTradeDate,
        int maxSpanDays = RemoteMaxSpanDays)
    {
        if (fromTradeDate <= 0 || toTradeDate <= 0 || fromTradeDate > toTradeDate || maxSpanDays <= 0)
            return Array.Empty<(int, int)>();

        if (!TryYmdToDate(fromTradeDate, out var from) || !TryYmdToDate(toTradeDate, out var to))
            return Array.Empty<(int, int)>();

        var ranges = new List<(int FromTradeDate, int ToTradeDate)>();
        var segmentEnd = to;
        // Chunks are cut backwards from the newest end, then reversed. For example,
        // 20220101..20240315 with 800 yields (20220101, 20220104) and then (20220105, 20240315); a
        // one-day range gives a single chunk.
        while (segmentEnd >= from)
        {
            var segmentStart = segmentEnd.AddDays(-maxSpanDays);
            if (segmentStart < from)
                segmentStart = from;

            ranges.Add((ToTradeDateInt(segmentStart), ToTradeDateInt(segmentEnd)));
            if (segmentStart <= from)
                break;

            segmentEnd = segmentStart.AddDays(-1);
        }

        ranges.Reverse();
        return ranges;
    }

    public static int CountSpanDays(int fromTradeDate, int toTradeDate)
    {
        if (!TryYmdToDate(fromTradeDate, out var from) || !TryYmdToDate(toTradeDate, out var to) || from > to)
            return 0;

        // This is a difference, not an inclusive count: equal dates give 0, and so do invalid or
        // reversed ones.
        return (int)Math.Floor((to - from).TotalDays);
    }

    public static string ToIsoDate(int tradeDateYmd)
        => TryYmdToDate(tradeDateYmd, out var date)
            ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            : string.Empty;

    private static int ToTradeDateInt(DateTime date) => date.Year * 10_000 + date.Month * 100 + date.Day;

    private static bool TryYmdToDate(int ymd, out DateTime date)
    {
        date = default;
        // Values below 19900101 fail; impossible dates such as 20230230 make the constructor
        // throw, which is reported as false.
        if (ymd < 19900101)
            return false;

        var year = ymd / 10000;
        var month = ymd / 100 % 100;
        var day = ymd % 100;
        try
        {
            date = new DateTime(year, month, day);
            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }
}
