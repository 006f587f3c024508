/*
 * Keeps a draggable floating panel inside its host. ResolveDragBounds gives the largest top-left
 * offset, and the other methods clamp offsets into the range 0 to that maximum.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendFloatPanelLayoutPresenter
{
    public readonly record struct DragBounds(double MaxX, double MaxY);

    /// <summary>
    /// Negative sizes count as zero, and a panel larger than the host gives 0. For example, host
    /// width 300 and panel width 120 give MaxX 180.
    /// </summary>
    public static DragBounds ResolveDragBounds(double hostWidth, double hostHeight, double panelWidth, double panelHeight) =>
        new(
            Math.Max(0, hostWidth - Math.Max(0, panelWidth)),
            Math.Max(0, hostHeight - Math.Max(0, panelHeight)));

    public static (double X, double Y) ClampOffset(double x, double y, double maxX, double maxY) =>
        ClampOffset(x, y, new DragBounds(maxX, maxY));

    public static (double X, double Y) ClampOffset(double x, double y, in DragBounds bounds) =>
        (Math.Clamp(x, 0, bounds.MaxX), Math.Clamp(y, 0, bounds.MaxY));

    /// <summary>
    /// Places the panel edge pixels from the left and the bottom, then clamps it. For example, host
    /// height 200, panel height 50 and edge 2 give Y 148.
    /// </summary>
    public static (double X, double Y) ResolveDefaultBottomLeft(
        double hostHeight,
        double panelHeight,
        double maxX,
        double maxY,
        double edge = 2) =>
        ClampOffset(
            edge,
            Math.Max(0, hostHeight - Math.Max(0, panelHeight) - edge),
            maxX,
            maxY);
}
