/*
 * Computes virtualized paint metrics from a row count, viewport height and vertical offset.
 * Compute cleans its inputs, clamps the offset, picks the rows to draw with overscan on both
 * sides, and sizes the scrollbar thumb as fractions of the track. HitTestRow maps a viewport Y
 * back to a row, so both need the same rowHeight.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 盘面滚动与热寻址元数据（对齐 Web <c>PaintSurfaceScrollMetricsForBoard</c> / <c>PaintSurfaceRowIndexAt</c>）：
/// 仅根据总行数、视口高度与垂直偏移算出首绘行范围与 THUMB，不触碰数据采集。
/// </summary>
public static class BoardPaintScrollPresenter
{
    public const double DefaultRowHeight = 26.0;
    public const int DefaultOverscanRows = 4;

    public readonly record struct Metrics(
        double ContentHeight,
        double MaxOffsetY,
        int FirstVisible,
        int DrawCount,
        double ThumbSizeRatio,
        double ThumbOffsetRatio);

    /// <summary>
    /// Example with 100 rows, viewport 260 and offset 520 under the defaults: content 2600, max
    /// offset 2340, first 20-4=16, last ceil(780/26)+4-1=33, draw 18, thumb ratio 0.1, thumb offset
    /// 520/2340*0.9=0.2.
    /// </summary>
    public static Metrics Compute(int rowCount, double viewportHeight, double offsetY, double rowHeight = DefaultRowHeight, int overscan = DefaultOverscanRows)
    {
        rowCount = Math.Max(0, rowCount);
        viewportHeight = Math.Max(0, viewportHeight);
        // A non-positive row height falls back to the default, so the divisions below never divide
        // by zero.
        rowHeight = rowHeight <= 0 ? DefaultRowHeight : rowHeight;
        overscan = Math.Max(0, overscan);

        var content = rowCount * rowHeight;
        var maxOff = Math.Max(0, content - viewportHeight);
        var clampedOff = Math.Clamp(offsetY, 0, maxOff);
        var first = rowCount == 0 || rowHeight <= 0
            ? 0
            : Math.Clamp((int)(clampedOff / rowHeight) - overscan, 0, Math.Max(0, rowCount - 1));
        var last = rowCount == 0 || rowHeight <= 0
            ? -1
            : Math.Clamp((int)Math.Ceiling((clampedOff + viewportHeight) / rowHeight) + overscan - 1, 0, rowCount - 1);
        var draw = last < first ? 0 : last - first + 1;
        // The thumb never shrinks below 5% of the track, and empty content or a zero viewport
        // gives a full-length thumb.
        var thumbRatio = content <= 0 || viewportHeight <= 0
            ? 1.0
            : Math.Clamp(viewportHeight / content, 0.05, 1);
        var thumbOff = maxOff <= 0
            ? 0
            : Math.Clamp(clampedOff / maxOff, 0, 1) * (1 - thumbRatio);
        return new Metrics(content, maxOff, first, draw, thumbRatio, thumbOff);
    }

    /// <summary>viewport 局部 Y + 当前滚动偏移 → 数据行下标；命中无数据行返回 -1（对齐 Web <c>PaintSurfaceRowIndexAt</c>）。</summary>
    public static int HitTestRow(double yInViewport, double offsetY, int rowCount, double rowHeight = DefaultRowHeight)
    {
        if (rowCount <= 0 || rowHeight <= 0)
        {
            return -1;
        }

        // Adds the scroll offset to get a content Y, then truncates the row quotient; any result
        // at or past rowCount yields -1.
        return (int)((yInViewport + offsetY) / rowHeight) is var idx && idx >= 0 && idx < rowCount
            ? idx
            : -1;
    }
}
