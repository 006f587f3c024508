/*
 * Maps a point index to a horizontal pixel position, either evenly by index or by per-point
 * wall-clock ratios from 0 to 1. ResolveAbsolutePlotX converts an absolute index into one local to
 * the visible window and then asks ResolveLocalXRatio for the ratio. That ratio is evenly spaced,
 * taken from the fixed session axis, or renormalized to the window.
 */
namespace Mivarel.Presentation;

/// <summary>行情趋势折线图横轴映射（等间距 vs 估值挂钟时间）。</summary>
public static class FundDetailTrendPlotXPresenter
{
    /// <summary>
    /// Requires exactly one ratio per value. ResolveLocalXRatio checks only that the list is
    /// non-empty and clamps indices into it.
    /// </summary>
    public static bool HasWallClockX(IReadOnlyList<double>? xRatios, int valueCount)
        => xRatios is { Count: > 0 } && xRatios.Count == valueCount;

    public static bool UsesGuZhiFixedSessionAxis(bool isGuZhiBacked, IReadOnlyList<double>? xRatios, int valueCount)
        => isGuZhiBacked && HasWallClockX(xRatios, valueCount);

    public static double ResolveLocalXRatio(
        int localIndex,
        int visibleStart,
        int visibleCount,
        IReadOnlyList<double>? xRatios,
        bool useFixedSessionAxis)
    {
        if (xRatios is not { Count: > 0 } || visibleCount <= 1)
        {
            // 无挂钟时间轴或可视窗口不足 2 点时按等间距铺满。
            return visibleCount > 1 ? localIndex / (double)(visibleCount - 1) : 0d;
        }

        int globalIdx = Math.Clamp(visibleStart + localIndex, 0, xRatios.Count - 1);
        if (useFixedSessionAxis)
        {
            // 固定时段轴：直接使用已归一化的挂钟比例。
            return Math.Clamp(xRatios[globalIdx], 0d, 1d);
        }

        // 其他情况：在可视窗口首末点的挂钟比例之间重新归一化。
        int endAbsolute = visibleStart + visibleCount - 1;
        endAbsolute = Math.Clamp(endAbsolute, 0, xRatios.Count - 1);

        int safeStart = Math.Clamp(visibleStart, 0, xRatios.Count - 1);
        double minRatio = xRatios[safeStart];
        double maxRatio = xRatios[endAbsolute];
        double span = maxRatio - minRatio;
        double denom = Math.Max(1e-9, span);
        // Example: window end ratios 0.2 and 0.6 with a point at 0.5 give (0.5 − 0.2) / 0.4 =
        // 0.75. The 1e-9 floor stops division by zero when both ends share a ratio.
        double intra = (xRatios[globalIdx] - minRatio) / denom;
        return Math.Clamp(intra, 0d, 1d);
    }

    public static double ResolveAbsolutePlotX(
        int absoluteIndex,
        int visibleStart,
        int visibleEnd,
        double leftPadding,
        double plotWidth,
        IReadOnlyList<double>? xRatios,
        bool useFixedSessionAxis)
    {
        // A visibleEnd before visibleStart still yields a one-point window, and absoluteIndex is
        // clamped into the window.
        int vc = Math.Max(1, visibleEnd - visibleStart + 1);
        int localIndex = Math.Clamp(absoluteIndex - visibleStart, 0, vc - 1);
        double ratioX = ResolveLocalXRatio(localIndex, visibleStart, vc, xRatios, useFixedSessionAxis);
        return leftPadding + ratioX * plotWidth;
    }

    public static double ClampIntoPlot(double x, double leftPadding, double plotWidth)
        => Math.Clamp(x, leftPadding, leftPadding + Math.Max(1d, plotWidth));
}
