/*
 * Remembers the visible window and coordinate-mapping parameters of the last chart render. Set
 * stores all of them and marks the cache ready, while Invalidate clears only the ready flag.
 */
namespace Mivarel.Presentation;

/// <summary>行情趋势折线图上一次 Render 的可视窗口与坐标映射参数缓存。</summary>
public sealed class FundDetailTrendPlotCacheState
{
    public bool LayoutReady { get; private set; }
    public int VisibleStart { get; private set; }
    public int VisibleEnd { get; private set; }
    public double StepX { get; private set; }
    public double PlotHeight { get; private set; }
    public double PlotWidth { get; private set; }
    public double MinBound { get; private set; }
    public double BoundSpan { get; private set; }

    /// <summary>
    /// The stored values stay in place after this call, so readers must check LayoutReady before
    /// trusting them.
    /// </summary>
    public void Invalidate() => LayoutReady = false;

    public void Set(
        int visibleStart,
        int visibleEnd,
        double stepX,
        double plotHeight,
        double plotWidth,
        double minBound,
        double boundSpan)
    {
        VisibleStart = visibleStart;
        VisibleEnd = visibleEnd;
        StepX = stepX;
        PlotHeight = plotHeight;
        PlotWidth = plotWidth;
        MinBound = minBound;
        BoundSpan = boundSpan;
        LayoutReady = true;
    }
}
