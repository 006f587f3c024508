/*
 * Pure functions for the drag-selected range. They clamp the start and end indices into the
 * series, intersect the range with the visible window and size the highlight rectangle. Spans
 * under 2 px are widened into a centered soft band so that the selection stays visible.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>行情趋势左右拖拽的区间框与统计位选区（与 UI 无关的纯函数）。</summary>
public static class FundDetailTrendRangeSelectionPresenter
{
    /// <summary>窄区间阈值（像素宽度 &lt; 此值视为窄区间）。</summary>
    public const double NarrowSpanThreshold = 2d;

    /// <summary>钳制统计序列起止全局下标；点数不足 2 时返回 <c>false</c>。</summary>
    public static bool TryClampStatIndices(int startIndex, int endIndex, int valueCount, out int lo, out int hi)
    {
        lo = -1;
        hi = -1;
        if (valueCount < 2)
            return false;
        lo = Math.Clamp(startIndex, 0, valueCount - 1);
        // hi is clamped upward from lo, so an end index before the start collapses onto lo, and hi
        // is never below lo.
        hi = Math.Clamp(endIndex, lo, valueCount - 1);
        return true;
    }

    /// <summary>将统计区间限制到当前可视窗口 [visibleStart, visibleEnd]。</summary>
    public static bool TryIntersectVisible(int lo, int hi, int visibleStartIndex, int visibleEndIndex,
        out int visibleLo, out int visibleHi)
    {
        visibleLo = Math.Max(lo, visibleStartIndex);
        visibleHi = Math.Min(hi, visibleEndIndex);
        // Returns false when the range lies wholly outside the visible window.
        return visibleLo <= visibleHi;
    }

    /// <summary>区间矩形宽度（至少 1）。</summary>
    public static double ResolveRectWidth(double leftX, double rightX) => Math.Max(1d, rightX - leftX);

    /// <summary>矩形高度（至少 1）。</summary>
    public static double ResolveRectHeight(double plotHeight) => Math.Max(1d, plotHeight);

    public static bool IsNarrowSpan(double leftX, double rightX)
        => Math.Abs(rightX - leftX) < NarrowSpanThreshold;

    /// <summary>
    /// 窄区间时以中心展开的柔化水平跨度。
    /// 返回 (x, width)。
    /// </summary>
    public static (double x, double width) ResolveSoftBand(double leftX, double rightX, double stepX)
    {
        double lo = Math.Min(leftX, rightX);
        double hi = Math.Max(leftX, rightX);
        double rawDw = hi - lo;
        if (rawDw >= NarrowSpanThreshold)
            return (lo, Math.Max(1d, rawDw));

        double step = Math.Abs(stepX);
        // Example: stepX 10 gives an 8.5 px band, while a step of 0.5 or less uses 4 px. The band
        // is never narrower than 2 px.
        double band = Math.Max(2d, step > 0.5 ? step * 0.85d : 4d);
        double cx = (lo + hi) / 2d;
        return (cx - band / 2d, band);
    }
}
