/*
 * Keeps saved main-window geometry usable. TryNormalize fits a saved rectangle into a monitor work
 * area, and CaptureRestored enforces the minimum size before saving. The ToDip and ToPhysical
 * helpers convert between device-independent and physical pixels by a scale factor. Any scale at
 * or below 0.01 is treated as no scaling.
 */
namespace Mivarel.Presentation;

/// <summary>
/// v3.0.5 主窗口外壳几何规则：校验、默认值、导出预检复用的保存态判定。
/// </summary>
public static class MainWindowPlacementPresenter
{
    /// <summary>
    /// 最小尺寸（逻辑像素）。
    /// </summary>
    public const int MinWidth = 960;
    /// <summary>
    /// These int limits equal the double MinWidth and MinHeight in MainWindowMinSizePresenter but
    /// are declared separately, so editing one set leaves the other unchanged.
    /// </summary>
    public const int MinHeight = 640;

    public readonly record struct Placement(int X, int Y, int Width, int Height, bool Maximized);

    /// <summary>当宽高都不小于最小尺寸时，视为有意义的已保存几何（用于导出预检）。</summary>
    public static bool HasSavedPlacement(int width, int height) =>
        width >= MinWidth && height >= MinHeight;

    /// <summary>
    /// 将持久化 placement 裁剪进工作区。无效或工作区不足时返回 false。
    /// </summary>
    public static bool TryNormalize(
        int x,
        int y,
        int width,
        int height,
        bool maximized,
        int workX,
        int workY,
        int workWidth,
        int workHeight,
        out Placement placement)
    {
        placement = default;
        // Rejects sizes below the minimum before any clamping, so an undersized saved placement is
        // discarded rather than enlarged.
        if (!HasSavedPlacement(width, height) || workWidth <= 0 || workHeight <= 0)
        {
            return false;
        }

        // Example: a work area of 0,0,1920x1040 and a saved 2000x700 window at x -500, y 100 give
        // width 1920, height 700, maxX 0 and maxY 340, so the result is 0,100,1920x700.
        var clampedWidth = Math.Min(width, workWidth);
        var clampedHeight = Math.Min(height, workHeight);
        clampedWidth = Math.Max(clampedWidth, Math.Min(MinWidth, workWidth));
        clampedHeight = Math.Max(clampedHeight, Math.Min(MinHeight, workHeight));

        var maxX = workX + Math.Max(0, workWidth - clampedWidth);
        var maxY = workY + Math.Max(0, workHeight - clampedHeight);
        var normX = Math.Clamp(x, workX, maxX);
        var normY = Math.Clamp(y, workY, maxY);

        // If less than 80 pixels would stay visible horizontally, or the top sits more than 40
        // above the work area, the window is centered: a workWidth of 1920 and a width of 1000 put
        // X at workX plus 460.
        if (normX + clampedWidth < workX + 80 || normY + 40 < workY || normX > workX + workWidth - 80)
        {
            normX = workX + Math.Max(0, (workWidth - clampedWidth) / 2);
            normY = workY + Math.Max(0, (workHeight - clampedHeight) / 2);
        }

        placement = new Placement(normX, normY, clampedWidth, clampedHeight, maximized);
        return true;
    }

    /// <summary>
    /// 捕获还原态几何，宽高不低于最小尺寸。
    /// </summary>
    public static Placement CaptureRestored(
        int x,
        int y,
        int width,
        int height,
        bool maximized)
    {
        return new Placement(x, y, Math.Max(width, MinWidth), Math.Max(height, MinHeight), maximized);
    }

    /// <summary>
    /// Math.Round rounds halves to even, so a round trip can shift by one: 1001 physical at scale
    /// 1.5 gives 667 DIP, which converts back to 1000.
    /// </summary>
    public static int ToDip(int physical, double scale) =>
        scale <= 0.01 ? physical : (int)Math.Round(physical / scale);

    public static int ToPhysical(int dip, double scale) =>
        scale <= 0.01 ? dip : (int)Math.Round(dip * scale);

    public static Placement ToPhysicalPlacement(Placement stored, bool storedInDip, double currentScale) =>
        !storedInDip || currentScale <= 0.01
            ? stored
            : new Placement(
                ToPhysical(stored.X, currentScale),
                ToPhysical(stored.Y, currentScale),
                ToPhysical(stored.Width, currentScale),
                ToPhysical(stored.Height, currentScale),
                stored.Maximized);

    public static Placement ToDipPlacement(Placement physical, double currentScale) =>
        currentScale <= 0.01
            ? physical
            : new Placement(
                ToDip(physical.X, currentScale),
                ToDip(physical.Y, currentScale),
                ToDip(physical.Width, currentScale),
                ToDip(physical.Height, currentScale),
                physical.Maximized);
}
