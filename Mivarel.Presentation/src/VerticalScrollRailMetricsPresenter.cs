/*
 * Computes scroll rail sizes and scroll offsets independently of any control. Rail widths and
 * minimum thumb heights come in compact and normal pairs. Every resulting offset is kept between 0
 * and the scrollable height, with negative heights treated as 0. Differs lets callers ignore
 * changes of 0.01 or less.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>纵向滚动 rail 的纯 UI 度量与偏移计算（与 Avalonia 控件壳解耦）。</summary>
public static class VerticalScrollRailMetricsPresenter
{
    public const double LayoutEpsilon = 0.01;
    public const double CompactRailWidth = 12d;
    public const double NormalRailWidth = 16d;
    public const double CompactMinThumb = 6d;
    public const double NormalMinThumb = 8d;

    public static bool Differs(double current, double target, double epsilon = LayoutEpsilon)
        => Math.Abs(current - target) > epsilon;

    public static double ResolveRailWidth(bool useCompactChrome)
        => useCompactChrome ? CompactRailWidth : NormalRailWidth;

    public static double ResolveMinThumb(bool useCompactChrome)
        => useCompactChrome ? CompactMinThumb : NormalMinThumb;

    /// <summary>
    /// A negative scrollable height becomes 0, so every offset derived from it clamps to 0.
    /// </summary>
    public static double NormalizeScrollable(double scrollableHeight)
        => Math.Max(0, scrollableHeight);

    /// <summary>轨道内 pointer 纵坐标换算滚动偏移（scrub）；thumb 过高时缩小到 20% 轨道高度。</summary>
    public static double ResolveScrubOffset(double y, double track, double thumbHeight, double scrollableHeight, double minThumb)
    {
        var normalized = NormalizeScrollable(scrollableHeight);
        var effectiveThumb = thumbHeight;
        // A thumb taller than 80% of the track is shrunk to 20% of the track, but never below
        // minThumb, which leaves room to drag.
        if (effectiveThumb > track * 0.8)
            effectiveThumb = Math.Max(minThumb, track * 0.2);
        // The span is held to at least 1, so a thumb that fills the track cannot cause a division
        // by zero.
        var span = Math.Max(1, track - effectiveThumb);
        // The pointer is taken as the thumb's center. With track 200, thumb 40 and y 100, the
        // ratio is (100-20)/160 = 0.5, which gives half the scrollable height.
        var ratio = Math.Clamp((y - effectiveThumb * 0.5) / span, 0d, 1d);
        return ratio * normalized;
    }

    public static double ClampScrollOffset(double offset, double scrollableHeight)
        => Math.Clamp(offset, 0d, NormalizeScrollable(scrollableHeight));

    /// <summary>
    /// rows may be negative to scroll up: with offset 100, rows -3 and step 24, the result is 28
    /// before clamping.
    /// </summary>
    public static double ResolveRowStepOffset(double verticalOffset, int rows, double rowStep, double scrollableHeight)
        => ClampScrollOffset(verticalOffset + (rows * rowStep), scrollableHeight);
}
