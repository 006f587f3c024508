/*
 * Maps a display value to a vertical pixel position, with larger values nearer the top, clamped
 * into the plot area.
 */
namespace Mivarel.Presentation;

/// <summary>行情趋势折线图纵轴映射。</summary>
public static class FundDetailTrendPlotYPresenter
{
    public static double ClampIntoPlot(double y, double topPadding, double plotHeight)
        => Math.Clamp(y, topPadding, topPadding + Math.Max(1d, plotHeight));

    public static double ResolveCurveY(double display, double minBound, double boundSpan, double topPadding, double plotHeight)
    {
        double safeSpan = Math.Max(0.0001, boundSpan);
        double ph = Math.Max(1d, plotHeight);
        // Example: minBound 1, span 2 and value 2.5 give ratio 0.25, which is a quarter of the
        // height below topPadding.
        double ratio = 1d - ((display - minBound) / safeSpan);
        return ClampIntoPlot(topPadding + (ph * Math.Clamp(ratio, 0d, 1d)), topPadding, ph);
    }
}
