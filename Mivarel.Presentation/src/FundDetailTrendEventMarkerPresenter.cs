/*
 * Turns dividend and split events into markers and hover text on a trend chart whose points are
 * indexed by the dates in trendDates. Event dates arrive as yyyyMMdd integers.
 * TryTradeDateToDateTime converts them, and TryMapTradeDateToIndex finds the chart point on the
 * same calendar day. BuildVisibleMarkers keeps only the events inside the visible window, while
 * TryBuildHoverMarkInfo answers for a single point. Text is built through the copy presenter,
 * whose templates come from UiMessages with Chinese fallbacks.
 */
using Mivarel.Application.Ui;
using Mivarel.Domain.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// Index is a position in trendDates, not in the event lists.
/// </summary>
public sealed record FundDetailTrendEventMarker(int Index, FundDetailTrendEventMarkerKind Kind, string HoverText);

public static class FundDetailTrendEventMarkerCopyPresenter
{
    /// <summary>
    /// The ex-date string and the per-ten amount fill slots {0} and {1} of the template, formatted
    /// with invariant culture.
    /// </summary>
    public static string FormatDividend(string exDate, string perTen) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get(
                "FdTrendEventMarkerFormatDividend",
                "除息日期 {0} 每十份派现金 {1} 元"),
            exDate,
            perTen);

    public static string FormatSplit(string splitDate, string ratio) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get(
                "FdTrendEventMarkerFormatSplit",
                "拆分日期 {0} 每份拆成 {1} 份"),
            splitDate,
            ratio);
}

public static class FundDetailTrendEventMarkerPresenter
{
    public static IReadOnlyList<FundDetailTrendEventMarker> BuildVisibleMarkers(
        IReadOnlyList<DateTime> trendDates,
        int visibleStart,
        int visibleCount,
        IReadOnlyList<FundDividendEventRow> dividends,
        IReadOnlyList<FundSplitEventRow> splits)
    {
        // An empty chart or an empty window yields no markers.
        if (trendDates.Count == 0 || visibleCount <= 0)
            return Array.Empty<FundDetailTrendEventMarker>();

        // The window is clamped into the list. For example, 10 dates with visibleStart 8 and
        // visibleCount 5 give start 8 and end 9; a negative start becomes 0.
        int start = Math.Clamp(visibleStart, 0, trendDates.Count - 1);
        int end = Math.Clamp(start + visibleCount - 1, start, trendDates.Count - 1);
        var map = new List<FundDetailTrendEventMarker>();

        // Dividends are added before splits, so on a day with both the dividend marker comes
        // first. Events whose date is invalid or has no chart point are dropped.
        foreach (FundDividendEventRow row in dividends)
        {
            if (!TryMapTradeDateToIndex(trendDates, row.ExDate, out int index))
                continue;
            if (index < start || index > end)
                continue;
            map.Add(new FundDetailTrendEventMarker(
                index,
                FundDetailTrendEventMarkerKind.Dividend,
                FormatDividendMarkInfo(row)));
        }

        foreach (FundSplitEventRow row in splits)
        {
            if (!TryMapTradeDateToIndex(trendDates, row.SplitDate, out int index))
                continue;
            if (index < start || index > end)
                continue;
            map.Add(new FundDetailTrendEventMarker(
                index,
                FundDetailTrendEventMarkerKind.Split,
                FormatSplitMarkInfo(row)));
        }

        return map;
    }

    /// <summary>
    /// Returns the first dividend, then the first split, that falls on the same calendar day as the
    /// point at index. An out-of-range index or no match gives null.
    /// </summary>
    public static string? TryBuildHoverMarkInfo(
        int index,
        IReadOnlyList<DateTime> trendDates,
        IReadOnlyList<FundDividendEventRow> dividends,
        IReadOnlyList<FundSplitEventRow> splits)
    {
        if (index < 0 || index >= trendDates.Count)
            return null;

        DateTime d = trendDates[index].Date;
        foreach (FundDividendEventRow row in dividends)
        {
            if (TryTradeDateToDateTime(row.ExDate, out DateTime ex) && ex.Date == d)
                return FormatDividendMarkInfo(row);
        }

        foreach (FundSplitEventRow row in splits)
        {
            if (TryTradeDateToDateTime(row.SplitDate, out DateTime sp) && sp.Date == d)
                return FormatSplitMarkInfo(row);
        }

        return null;
    }

    public static string FormatDividendMarkInfo(FundDividendEventRow row)
    {
        // DividendPerUnit is stored scaled by one million. Dividing it out and multiplying by ten
        // gives the cash per ten units, e.g. 25000 becomes 0.25, shown with at most four decimals.
        var perTen = row.DividendPerUnit / 1_000_000d * 10d;
        return FundDetailTrendEventMarkerCopyPresenter.FormatDividend(
            FormatTradeDate(row.ExDate),
            perTen.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture));
    }

    public static string FormatSplitMarkInfo(FundSplitEventRow row)
    {
        // A zero denominator is shown as 0 instead of being divided; for example, 3/2 is shown as
        // 1.5.
        var ratio = row.RatioDen == 0L ? 0d : row.RatioNum / (double)row.RatioDen;
        return FundDetailTrendEventMarkerCopyPresenter.FormatSplit(
            FormatTradeDate(row.SplitDate),
            ratio.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture));
    }

    internal static bool TryMapTradeDateToIndex(
        IReadOnlyList<DateTime> trendDates,
        int tradeDate,
        out int index)
    {
        index = -1;
        if (!TryTradeDateToDateTime(tradeDate, out DateTime requested))
            return false;

        // The linear scan returns the first match, so duplicate dates map to the earliest index.
        for (int i = 0; i < trendDates.Count; i++)
        {
            if (trendDates[i].Date == requested.Date)
            {
                index = i;
                return true;
            }
        }

        return false;
    }

    internal static bool TryTradeDateToDateTime(int tradeDate, out DateTime date)
    {
        date = default;
        // Values below 19900101 are rejected outright.
        if (tradeDate < 19900101)
            return false;
        // The digits are split as yyyyMMdd, e.g. 20240105 gives year 2024, month 1 and day 5.
        int y = tradeDate / 10000;
        int m = tradeDate / 100 % 100;
        int d = tradeDate % 100;
        // Impossible dates such as 20240231 make the constructor throw, which is reported as
        // false.
        try
        {
            date = new DateTime(y, m, d);
            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }

    internal static string FormatTradeDate(int tradeDate)
    {
        // Values that cannot be parsed are shown as their raw digits.
        return TryTradeDateToDateTime(tradeDate, out DateTime d)
            ? d.ToString("yyyy-MM-dd")
            : tradeDate.ToString();
    }
}
