/*
 * Maps value series to screen points on one shared Y range, and BuildSeriesBatch runs BuildPoints
 * once per series. When the points are thinned by FundDetailTrendDecimator, X still uses the
 * original index and the full count, so the points that are kept sit where they would sit
 * unthinned.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 比较图逐序列归一化为屏幕坐标（点数与 x 步距与 <see cref="FundCompareChartLayoutPresenter.ResolvePointX"/> 同源）。
/// </summary>
public static class FundCompareChartPointBuildPresenter
{
    /// <param name="values">相对首点的百分比序列。</param>
    /// <param name="padLeft">图区左内边距（与曲线绘制使用的 <c>plotLeft</c> 一致）。</param>
    /// <param name="plotWidth">曲线绘图区逻辑宽度；大于 0 时按可见 x 像素抽样 Y，否则全量 Y。</param>
    public static Point2[] BuildPoints(
        IReadOnlyList<double> values,
        double padLeft,
        double padTop,
        double width,
        double height,
        double minY,
        double maxY,
        double plotWidth = 0)
    {
        ArgumentNullException.ThrowIfNull(values);

        var count = values.Count;
        if (count == 0)
        {
            // Empty input returns before any range or thinning work is done.
            return [];
        }

        var (adjMin, adjMax) = FundCompareChartLayoutPresenter.ExpandDegenerateYRange(minY, maxY);
        // The span never drops below YRangeEpsilon, so the division below cannot divide by zero.
        var denom = Math.Max(FundCompareChartLayoutPresenter.YRangeEpsilon, adjMax - adjMin);

        var drawIndices = plotWidth > 0 ? FundDetailTrendDecimator.BuildIndices(values, count, plotWidth) : null;
        var drawCount = drawIndices?.Length ?? count;
        var points = new Point2[drawCount];
        for (var p = 0; p < drawCount; p++)
        {
            // Every drawIndices entry must lie in 0..count-1, since it both indexes values and
            // feeds ResolvePointX.
            var pointIndex = drawIndices is null ? p : drawIndices[p];
            var value = values[pointIndex];
            var x = FundCompareChartLayoutPresenter.ResolvePointX(padLeft, width, pointIndex, count);
            var normalized = (value - adjMin) / denom;
            // Y is inverted: normalized 1 lands at padTop and normalized 0 at padTop+height. For
            // example, range 0..10, value 5, padTop 8 and height 100 give 58. Nothing is clamped,
            // so values outside the range fall outside the band.
            var y = padTop + height * (1d - normalized);

            points[p] = new Point2(x, y);
        }

        return points;
    }

    /// <summary>多序列共用同一 Y 轴范围。</summary>
    public static Point2[][] BuildSeriesBatch(
        IReadOnlyList<IReadOnlyList<double>> seriesValues,
        double padLeft,
        double padTop,
        double width,
        double height,
        double minY,
        double maxY,
        double plotWidth = 0)
    {
        ArgumentNullException.ThrowIfNull(seriesValues);

        var all = new Point2[seriesValues.Count][];
        for (var i = 0; i < seriesValues.Count; i++)
        {
            all[i] = BuildPoints(seriesValues[i], padLeft, padTop, width, height, minY, maxY, plotWidth);
        }

        return all;
    }

    /// <summary>折线点 X/Y 屏幕坐标。</summary>
    public readonly record struct Point2(double X, double Y);
}
