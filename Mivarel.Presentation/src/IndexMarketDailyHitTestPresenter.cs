/*
 * Maps a pointer X on the daily chart to the absolute index of the candle under it, or -1 for
 * none. It also offers an inclusive rectangle hit test with an optional margin.
 */
namespace Mivarel.Presentation;

/// <summary>日 K 悬浮命中：区分绘区与右侧空白格（SDK <c>_cached_mouse_idx</c>）。</summary>
public static class IndexMarketDailyHitTestPresenter
{
    public static int ResolveGlobalIndex(
        double pointerX,
        double plotWidth,
        int visibleCount,
        int viewStart,
        int totalCount,
        int viewCount,
        int rightEmptySlots = IndexMarketDailyViewport.DailyRightEmptySlots)
    {
        // An empty view or a plot narrower than one pixel gives -1.
        if (visibleCount <= 0 || plotWidth < 1)
        {
            return -1;
        }

        var localIndex = IndexMarketCandleMapper.HitTestIndex(
            pointerX,
            visibleCount,
            plotWidth,
            rightEmptySlots);
        if (localIndex < 0)
        {
            return -1;
        }

        // Offsets the local slot by the view start clamped to the data. A start of 200 with 150
        // bars and a 126-bar view becomes 24, so slot 10 maps to 34.
        return IndexMarketDailyViewport.ClampStart(viewStart, totalCount, viewCount) + localIndex;
    }

    public static bool IsPointInsideRect(
        double x,
        double y,
        double left,
        double top,
        double width,
        double height,
        double margin = 0)
    {
        // Margin grows the rectangle on all four sides.
        return x >= left - margin
            && x <= left + width + margin
            && y >= top - margin
            && y <= top + height + margin;
    }
}
