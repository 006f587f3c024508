/*
 * Holds the geometry and input rules for a bar-range selection on a chart. TryMapVisibleRect turns
 * a global bar-index range into a pixel rectangle inside the visible window.
 * ResolveStatsPanelOrigin uses that rectangle's bottom-right corner to place a stats panel beside
 * it. The ShouldClear helpers decide when key or pointer input drops the selection, and
 * TryNormalizeRange and OrderRange put two indices in order.
 */
using System;

namespace Mivarel.Presentation;

public static class IndexMarketRangeSelectionPresenter
{
    public static bool ShouldClearOnKey(bool hasRangeSelection, bool isEscapeKey)
    {
        return hasRangeSelection && isEscapeKey;
    }

    public static bool ShouldClearOnPointerPressed(bool hasRangeSelection, bool isLeftButton)
    {
        return hasRangeSelection && isLeftButton;
    }

    public static (double BottomRight_X, double BottomRight_Y) ResolveSelectionBottomRight(
        double left,
        double top,
        double width,
        double height)
    {
        // A negative size is clamped to zero, so the corner is never left of or above the origin.
        var w = Math.Max(0, width);
        var h = Math.Max(0, height);
        return (
            BottomRight_X: left + w,
            BottomRight_Y: top + h);
    }

    public static (double Left, double Top) ResolveStatsPanelOrigin(
        double left,
        double top,
        double width,
        double height,
        double panelWidth,
        double panelHeight,
        double chartWidth,
        double chartHeight,
        double gap)
    {
        // The panel size is kept at least 1 and the gap non-negative, so a zero or negative input
        // cannot invert the placement.
        var panelW = Math.Max(1, panelWidth);
        var panelH = Math.Max(1, panelHeight);
        var clampedGap = Math.Max(0, gap);

        var (right, bottom) = ResolveSelectionBottomRight(left, top, width, height);

        var panelLeft = right + clampedGap;
        // The panel flips to the selection's left side when it would overflow the right edge: with
        // chartWidth 800, right 700, gap 8 and panel 200, 908 > 800, so panelLeft becomes left −
        // 208.
        if (panelLeft + panelW > chartWidth)
        {
            panelLeft = left - panelW - clampedGap;
        }

        // The clamp keeps the panel inside the chart, and a panel wider than the chart pins to 0.
        panelLeft = Math.Clamp(panelLeft, 0, Math.Max(0, chartWidth - panelW));

        // The panel's bottom edge lines up with the selection's bottom, clamped into the chart
        // height.
        var panelTop = bottom - panelH;
        panelTop = Math.Clamp(panelTop, 0, Math.Max(0, chartHeight - panelH));

        return (panelLeft, panelTop);
    }

    public static bool TryMapVisibleRect(
        int startGlobal,
        int endGlobal,
        int viewStart,
        int visibleCount,
        double chartWidth,
        double chartHeight,
        out double left,
        out double top,
        out double width,
        out double height)
    {
        left = top = width = height = 0;
        if (visibleCount <= 0 || chartWidth < 1 || chartHeight <= 0)
        {
            return false;
        }

        // The endpoints may come in either order, and the range is cut down to [viewStart,
        // viewEnd]: start 5, end 20, viewStart 10, visibleCount 5 give canvas 10..14.
        var lo = Math.Min(startGlobal, endGlobal);
        var hi = Math.Max(startGlobal, endGlobal);
        var viewEnd = viewStart + visibleCount - 1;
        var canvasLo = Math.Max(lo, viewStart);
        var canvasHi = Math.Min(hi, viewEnd);
        if (canvasLo > canvasHi)
        {
            return false;
        }

        var localStart = canvasLo - viewStart;
        var localEnd = canvasHi - viewStart;
        // Each bar owns an equal slot and the width spans whole slots inclusively: with chartWidth
        // 500 the example above gives slotW 100, left 0 and width 500.
        var slotW = chartWidth / visibleCount;
        left = localStart * slotW;
        top = 0;
        width = (localEnd - localStart + 1) * slotW;
        height = chartHeight;
        return true;
    }

    public static bool TryNormalizeRange(int a, int b, int barCount, out int lo, out int hi)
    {
        lo = hi = 0;
        // Both indices must lie in [0, barCount), and otherwise the outputs stay 0.
        if (barCount <= 0 || a < 0 || b < 0 || a >= barCount || b >= barCount)
        {
            return false;
        }

        lo = Math.Min(a, b);
        hi = Math.Max(a, b);
        return true;
    }

    public static (int Left, int Right) OrderRange(int a, int b)
    {
        // Equal indices come back unchanged.
        return a <= b ? (a, b) : (b, a);
    }
}
