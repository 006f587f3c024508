/*
 * Holds the geometry of the value tag: the Y position of its line and the plot's padding and size.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Duration avg 估值尾值标签的布局缓存；Rect 仍由 ViewModel 写回 UI。
/// </summary>
public sealed class FundDetailTrendGuZhiValueTagLayoutState
{
    public double LineY { get; set; }

    public double LeftPadding { get; set; }

    public double PlotWidth { get; set; }

    public double TopPadding { get; set; }

    public double PlotHeight { get; set; }

    /// <summary>
    /// Writes all five geometry values in one call.
    /// </summary>
    public void SetGeometry(double lineY, double leftPadding, double plotWidth, double topPadding, double plotHeight)
    {
        LineY = lineY;
        LeftPadding = leftPadding;
        PlotWidth = plotWidth;
        TopPadding = topPadding;
        PlotHeight = plotHeight;
    }
}
