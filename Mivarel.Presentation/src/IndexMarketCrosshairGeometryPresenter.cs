/*
 * Turns a pointer position from either the main or the sub chart into crosshair coordinates over
 * the stacked main-plus-sub canvas. The vertical line spans both panes, and the horizontal line
 * sits in whichever pane the pointer is in.
 */
namespace Mivarel.Presentation;

/// <summary>十字线几何：主图 / 子图指针 Y 与跨窗 Y 对齐。</summary>
public static class IndexMarketCrosshairGeometryPresenter
{
    /// <summary>
    /// CrossH_Y is in whole-canvas coordinates, so a sub-pane Y is offset by mainHeight;
    /// CrosshairSubY stays local to the sub pane.
    /// </summary>
    public readonly record struct PaneGeometry(
        double CrosshairX,
        double CrosshairY,
        double CrosshairSubY,
        bool InSubPane,
        double CrossH_Y,
        double CrossV_Y2,
        double CrossH_X2);

    /// <summary>
    /// 子图悬浮时：主图 Y 取中线，横线落在子图指针处，纵线跨双窗。
    /// 主图悬浮时横纵线均用主窗 pointer Y，纵线高度 = 双窗总高。
    /// </summary>
    public static PaneGeometry Resolve(
        double x,
        double y,
        bool fromSubChart,
        double mainWidth,
        double mainHeight,
        double subHeight)
    {
        var canvasHeight = mainHeight + subHeight;
        if (fromSubChart)
        {
            // With mainHeight 300, subHeight 100 and y 40, subY is 40 and CrossH_Y is 340.
            // Math.Max(0, …) keeps the clamp range valid if a height is negative.
            var subY = Math.Clamp(y, 0, Math.Max(0, subHeight));
            var crossH = Math.Clamp(mainHeight * 0.5, 0, Math.Max(0, mainHeight));
            return new PaneGeometry(
                x,
                crossH,
                subY,
                true,
                mainHeight + subY,
                canvasHeight,
                mainWidth);
        }

        return new PaneGeometry(
            x,
            y,
            0,
            false,
            y,
            canvasHeight,
            mainWidth);
    }
}
