/*
 * Works out where the history chart's x-axis labels go and what they say. BuildHistoryTicks clamps
 * the visible window over the date list and samples evenly spaced indices in it with
 * BuildAxisIndices. It formats each sampled date through the supplied label builder, which gets
 * the first and last sampled dates as the range. Each tick gets either an even-spacing ratio or a
 * caller-resolved wall-clock ratio. ResolveLabelLeft then turns such a ratio into a pixel left
 * offset that keeps the end labels inside the plot.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 详情页历史净值折线 X 轴展示规整（与 Android FundDetailTrendXAxisPresenter 对齐）。
/// </summary>
public static class FundDetailTrendXAxisPresenter
{
    public readonly record struct AxisTick(double Ratio, string Text);

    /// <summary>
    /// Spreads labels points over indices 0..count-1 by rounding (count-1)*i/(n-1); at least two
    /// points are always produced. With count 10 and 4 labels the result is 0, 3, 6, 9. Math.Round
    /// rounds halves to even, so count 6 with 3 labels gives 0, 2, 5 (2.5 becomes 2).
    /// </summary>
    public static int[] BuildAxisIndices(int count, int labels)
    {
        var idx = new int[Math.Max(2, labels)];
        for (var i = 0; i < idx.Length; i++)
        {
            var r = idx.Length == 1 ? 0.0 : i / (double)(idx.Length - 1);
            idx[i] = (int)Math.Round((count - 1) * r);
        }

        return idx;
    }

    public static string BuildDateLabel(DateTime date, DateTime rangeStart, DateTime rangeEnd)
    {
        // The range order does not matter because of Math.Abs. A span of at most 400 days shows
        // the full day, and anything longer drops to year-month.
        return Math.Abs((rangeEnd - rangeStart).TotalDays) <= 400
            ? date.ToString("yyyy-MM-dd")
            : date.ToString("yyyy-MM");
    }

    /// <summary>
    /// 单个标签的百分比 left（首标签 0，末标签右对齐，中间按比例居中）。
    /// </summary>
    public static double ResolveLabelLeft(
        int labelIndex,
        int labelCount,
        double plotWidth,
        double textWidth,
        double? wallClockRatio = null)
    {
        var defaultRatio = labelCount <= 1
            ? 0.0
            : labelIndex / (double)(labelCount - 1);
        // A caller-supplied wall-clock ratio replaces even spacing and is clamped to 0..1. For
        // example, plotWidth 300, textWidth 60 and the middle of 3 labels give a centre of 150 and
        // a left of 120.
        var ratio = wallClockRatio ?? defaultRatio;
        var xCenter = plotWidth * Math.Clamp(ratio, 0.0, 1.0);
        // The first label is pinned to the left edge and the last is right-aligned, so neither
        // sticks out of the plot. Only the labels between them are centred.
        if (labelIndex == 0)
        {
            return 0;
        }

        if (labelIndex == labelCount - 1)
        {
            return Math.Max(0, plotWidth - textWidth);
        }

        return Math.Max(0, xCenter - textWidth / 2.0);
    }

    public static IReadOnlyList<AxisTick> BuildHistoryTicks(
        IReadOnlyList<DateTime> dates,
        int startIndex,
        int count,
        int labelCount,
        bool wallClock,
        Func<int, int, int, double>? resolveLocalRatio,
        Func<DateTime, DateTime, DateTime, string> buildLabel)
    {
        ArgumentNullException.ThrowIfNull(dates);
        ArgumentNullException.ThrowIfNull(buildLabel);

        // Fewer than two dates, a window under two points or no labels yields no ticks.
        if (dates.Count < 2 || count < 2 || labelCount < 1)
        {
            return Array.Empty<AxisTick>();
        }

        // The start and count are normalised against dates.Count before sampled indices are added
        // to start. This keeps every dates[start + idx] lookup based on the adjusted window.
        var start = FundDetailTrendViewportPresenter.ClampStart(startIndex, dates.Count);
        var cnt = FundDetailTrendViewportPresenter.ClampCount(count, start, dates.Count);
        var idx = BuildAxisIndices(cnt, labelCount);
        var rangeStart = dates[start + idx[0]];
        var rangeEnd = dates[start + idx[idx.Length - 1]];
        var ticks = new AxisTick[idx.Length];
        for (var i = 0; i < idx.Length; i++)
        {
            var globalIndex = start + idx[i];
            var date = dates[globalIndex];
            var label = buildLabel(date, rangeStart, rangeEnd);
            double ratio;
            // The wall-clock resolver gets the local sampled index plus the window start and size.
            // Without it, the ratio is the even spacing i/(n-1), which matches the default in
            // ResolveLabelLeft.
            if (wallClock && resolveLocalRatio != null)
            {
                ratio = resolveLocalRatio(idx[i], start, cnt);
            }
            else
            {
                ratio = idx.Length <= 1 ? 0.0 : i / (double)(idx.Length - 1);
            }

            ticks[i] = new AxisTick(ratio, label);
        }

        return ticks;
    }
}
