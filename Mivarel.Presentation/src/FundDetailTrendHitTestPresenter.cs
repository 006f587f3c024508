/*
 * Maps a pointer position to a chart sample. The x coordinate becomes a 0..1 ratio across the
 * plot, which is then placed within the visible window; the other helpers pick index ranges,
 * nearest dates and edge tolerances. None of them holds state.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Pure pointer→sample mapping for the detail trend chart. WPF hosts supply pointer and chart bounds.
/// </summary>
public static class FundDetailTrendHitTestPresenter
{
    public const double MinRatioSpan = 1e-9;
    public const double EdgeToleranceSlotMultiple = 4.0;

    public static double ResolvePlotRatio(double x, double leftPadding, double plotWidth)
    {
        var safeWidth = Math.Max(1, plotWidth);
        // For example, x 150 with left padding 50 and width 400 gives 0.25; widths below 1 count
        // as 1.
        return Math.Clamp((x - leftPadding) / safeWidth, 0d, 1d);
    }

    public static double ResolveAbsoluteRatio(
        double plotRatio,
        double visibleStartRatio,
        double visibleEndRatio,
        bool useFixedSessionAxis)
    {
        if (useFixedSessionAxis)
            return plotRatio;

        var span = Math.Max(MinRatioSpan, visibleEndRatio - visibleStartRatio);
        // For example, a window of 0.5..0.9 and a plot ratio of 0.25 give 0.6; a zero or inverted
        // window collapses to its start.
        return visibleStartRatio + plotRatio * span;
    }

    public static int ResolveEdgeTolerance(double plotWidth, int visibleCount)
    {
        var safeWidth = Math.Max(1, plotWidth);
        // Samples per pixel times four, rounded up: 241 visible samples over 400 pixels give 0.6,
        // then 2.4, then 3.
        var slot = (Math.Max(2, visibleCount) - 1) / safeWidth;
        var tolerance = (int)Math.Ceiling(slot * EdgeToleranceSlotMultiple);
        return Math.Max(1, tolerance);
    }

    public static int ResolveDefaultEndIndex(int defaultStartIndex, int visibleCount, int totalCount)
    {
        if (totalCount <= 0)
            return 0;

        var safeStart = Math.Clamp(defaultStartIndex, 0, totalCount - 1);
        var minEnd = Math.Min(totalCount - 1, safeStart + 1);
        var proposed = safeStart + Math.Max(2, visibleCount) - 1;
        // For example, start 10 with 60 visible and 50 total: the proposed end of 69 is clamped to
        // 49. The end stays at least one past the start when the series allows it.
        return Math.Clamp(proposed, minEnd, totalCount - 1);
    }

    public static int ResolveNearestDateIndex(IReadOnlyList<DateTime> dates, DateTime targetDate)
    {
        if (dates.Count == 0)
            return 0;

        var bestIndex = 0;
        var bestDistance = Math.Abs((dates[0].Date - targetDate.Date).TotalDays);
        for (var i = 1; i < dates.Count; i++)
        {
            var candidate = Math.Abs((dates[i].Date - targetDate.Date).TotalDays);
            // Strict less-than keeps the earlier index on ties; an empty list also yields 0.
            if (candidate < bestDistance)
            {
                bestDistance = candidate;
                bestIndex = i;
            }
        }

        return bestIndex;
    }

    public static double ResolveSpanDays(DateTime first, DateTime last)
        => Math.Max(1d, (last - first).TotalDays);

    /// <summary>
    /// Detects a cache whose point count is far denser than its calendar span, i.e. not a
    /// continuous daily series.
    /// </summary>
    public static bool IsStaleDenseNonContinuousCache(
        double spanDays,
        int pointCount,
        double maxSpanForSkip = 2d,
        double densePerDay = 8d)
    {
        if (spanDays <= maxSpanForSkip || pointCount < 2)
            return false;

        // For example, 400 points over 30 days is about 13.3 per day, above 8, so the series
        // counts as dense; spans of 2 days or less never do.
        return pointCount / spanDays > densePerDay;
    }
}
