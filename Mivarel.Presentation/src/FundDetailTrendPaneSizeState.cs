/*
 * Holds two mutable layout sizes, the bottom data-row height and the right placeholder width.
 * Restore sets both together, just as the constructor does.
 */
namespace Mivarel.Presentation;

/// <summary>下方数据行高度与右侧占位宽度的布局状态。</summary>
public sealed class FundDetailTrendPaneSizeState
{
    public FundDetailTrendPaneSizeState(double bottomInfoHeight, double rightPaneWidth)
    {
        BottomInfoHeight = bottomInfoHeight;
        RightPaneWidth = rightPaneWidth;
    }

    public double BottomInfoHeight { get; set; }

    public double RightPaneWidth { get; set; }

    public void Restore(double bottomInfoHeight, double rightPaneWidth)
    {
        BottomInfoHeight = bottomInfoHeight;
        RightPaneWidth = rightPaneWidth;
    }
}
