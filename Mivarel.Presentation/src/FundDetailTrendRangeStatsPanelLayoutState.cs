/*
 * Keeps the floating stats panel's measured size and its offset, where NaN offsets mean the panel
 * has no position yet. Binding a different report range clears the offset, while rebinding the
 * same range keeps any position the user dragged to.
 */
namespace Mivarel.Presentation;

/// <summary>迷你统计面板「按报告区间复位位置」与测量缓存。</summary>
public sealed class FundDetailTrendRangeStatsPanelLayoutState
{
    public double Width { get; set; }
    public double Height { get; set; }

    public bool HasValidOffset => !double.IsNaN(OffsetX) && !double.IsNaN(OffsetY);
    public double OffsetX { get; set; } = double.NaN;
    public double OffsetY { get; set; } = double.NaN;

    /// <summary>与上次绑定一致时保留用户拖拽后的自由位置。</summary>
    public int AnchoredStart { get; private set; } = -1;
    public int AnchoredEnd { get; private set; } = -1;

    public bool MetricsReady { get; set; }

    /// <summary>
    /// Unlike TryBindRange, this also drops the measured size, and it leaves the anchored range
    /// unchanged.
    /// </summary>
    public void ResetPosition()
    {
        OffsetX = double.NaN;
        OffsetY = double.NaN;
        MetricsReady = false;
    }

    public void InvalidateMetrics() => MetricsReady = false;

    public void SetMetrics(double width, double height)
    {
        Width = width;
        Height = height;
        MetricsReady = true;
    }

    public void SetOffset(double x, double y)
    {
        OffsetX = x;
        OffsetY = y;
    }

    /// <summary>若报告区间变化则复位位置；返回是否发生复位。</summary>
    public bool TryBindRange(int startIndex, int endIndex)
    {
        // Because the anchors start at −1, the first bind of any non-negative range reports a
        // reset.
        if (startIndex == AnchoredStart && endIndex == AnchoredEnd)
            return false;

        AnchoredStart = startIndex;
        AnchoredEnd = endIndex;
        OffsetX = double.NaN;
        OffsetY = double.NaN;
        return true;
    }
}
