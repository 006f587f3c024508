/*
 * Turns horizontal pointer movement into whole-point pan steps for the trend chart. A pixel
 * threshold separates taps from drags, and a caller-held remainder carries fractional steps
 * between samples so that slow drags still pan.
 */
namespace Mivarel.Presentation;

/// <summary>折线图手势平移的纯算法（步进与死区）。</summary>
public static class FundDetailTrendPanPresenter
{
    /// <summary>区分点击与拖拽的阈值（像素）。</summary>
    public const double DefaultDragThresholdPx = 6d;

    /// <summary>绘图区左右 Padding。</summary>
    public const double EdgePadX = 8d;

    public static bool ExceedsDragThreshold(double deltaX, double thresholdPx = DefaultDragThresholdPx)
        => Math.Abs(deltaX) >= thresholdPx;

    /// <summary>扣除左右 Padding 后的水平绘图宽度（至少 1）。</summary>
    public static double ResolvePlotWidth(double canvasActualWidth, double edgePadX = EdgePadX)
        => Math.Max(1d, canvasActualWidth - edgePadX * 2d);

    /// <summary>
    /// 平移步进用的可视点数（至少为 2）。
    /// </summary>
    public static int ResolvePanVisibleCount(int visibleCount)
        => Math.Max(2, visibleCount);

    /// <summary>
    /// 累加本次采样的水平位移余量，将余量折算为整数点数平移步数（正为右移）。
    /// </summary>
    public static bool TryConsumePanSteps(ref double remainder, double deltaX, double plotWidth,
        int visibleCount, out int steps)
    {
        double pw = Math.Max(1d, plotWidth);
        int vCntPan = ResolvePanVisibleCount(visibleCount);
        // One full plot width spans vCntPan − 1 point gaps, and the sign is flipped so that
        // dragging left pans right. For example, width 300, 31 points and deltaX −25 add 2.5.
        remainder += (-deltaX) * (vCntPan - 1) / pw;
        if (remainder > -1d && remainder < 1d)
        {
            steps = 0;
            return false;
        }

        // Truncation keeps the signed fraction, so a remainder of 2.5 gives 2 steps and leaves 0.5
        // for the next sample.
        steps = (int)Math.Truncate(remainder);
        remainder -= steps;
        return steps != 0;
    }
}
