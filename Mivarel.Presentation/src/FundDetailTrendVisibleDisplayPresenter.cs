/*
 * Slices the chart's visible window out of the raw series and optionally converts it to percent
 * display values. It also returns the window's minimum and maximum. Start and count are clamped by
 * FundDetailTrendViewportPresenter. MergeScaleSource then adds aligned overlay segment values in
 * percent mode, so one axis scale covers both the main line and the overlays.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 详情走势可见窗口的展示数值解析。
/// </summary>
public static class FundDetailTrendVisibleDisplayPresenter
{
    public readonly record struct Window(double[] Values, double Min, double Max);

    /// <summary>按可见窗口切片，并按 <paramref name="percentMode"/> 在值 / 百分比尺度之间换算。</summary>
    public static Window Build(
        IReadOnlyList<double> rawValues,
        int visibleStart,
        int visibleCount,
        bool percentMode,
        double benchMark,
        bool isMoneyMainFund)
    {
        ArgumentNullException.ThrowIfNull(rawValues);

        // An empty series or a non-positive count returns an empty window with min and max both 0.
        if (rawValues.Count == 0 || visibleCount <= 0)
        {
            return new Window(Array.Empty<double>(), 0, 0);
        }

        // Example: 100 values with start 98 and count 10 give a 2-value window. Here the count is
        // always at least 1, so the loop sets min and max from real values.
        var clampedStart = FundDetailTrendViewportPresenter.ClampStart(visibleStart, rawValues.Count);
        var clampedCount = FundDetailTrendViewportPresenter.ClampCount(
            visibleCount, clampedStart, rawValues.Count, 1);
        var values = new double[clampedCount];
        var minimum = double.MaxValue;
        var maximum = double.MinValue;

        for (var i = 0; i < clampedCount; i++)
        {
            var raw = rawValues[clampedStart + i];
            var display = percentMode
                ? MfcFundTrendChartRenderer.ToPercentDisplayValue(raw, benchMark, isMoneyMainFund)
                : raw;
            values[i] = display;
            if (display < minimum)
            {
                minimum = display;
            }

            if (display > maximum)
            {
                maximum = display;
            }
        }

        return new Window(values, minimum, maximum);
    }

    /// <summary>
    /// 百分比模式下将拼接段数值并入联动尺源。
    /// <paramref name="spliceSegments"/> 须已与 <paramref name="visibleValues"/> 对齐。
    /// </summary>
    public static double[] MergeScaleSource(
        IReadOnlyList<double> visibleValues,
        IReadOnlyList<FundDetailTrendSplicePresenter.AlignedSpliceSegment> spliceSegments,
        bool percentMode)
    {
        ArgumentNullException.ThrowIfNull(visibleValues);
        ArgumentNullException.ThrowIfNull(spliceSegments);

        if (!percentMode || spliceSegments.Count == 0)
        {
            // In value mode, or when there are no overlays, the input is returned as is. If it is
            // already a double[], the same array instance is returned rather than a copy.
            return visibleValues as double[] ?? visibleValues.ToArray();
        }

        var merged = new List<double>(visibleValues.Count + 16);
        merged.AddRange(visibleValues);
        foreach (var segment in spliceSegments)
        {
            foreach (var value in segment.DisplayValues)
            {
                // Null overlay points are skipped, so gaps in a segment do not affect the scale.
                if (value is { } v)
                {
                    merged.Add(v);
                }
            }
        }

        return merged.ToArray();
    }
}
