/*
 * Holds the daily chart's view window as a start index and a bar count over totalCount bars, and
 * keeps both inside the data. ClampStart is the common guard: ShiftByBars, TryZoom,
 * IsPinnedToLatest and ResolveVisibleCount route the start through it, so a start past the end
 * becomes totalCount - viewCount. TryZoom changes the count by an eighth around an anchor bar. The
 * remaining methods derive the status text, hover clamps and legend index from the window.
 */
namespace Mivarel.Presentation;

/// <summary>日 K 视口：固定 126 根计数窗 + 滚轮缩放 + 平移（SDK KChart config）。</summary>
public static class IndexMarketDailyViewport
{
    /// <summary>SDK <c>number_visible_candle_count = 126</c>。</summary>
    public const int DefaultViewCount = 126;

    public const int MinViewCount = 20;

    /// <summary>SDK <c>number_empty_right_space_in_candle = 8</c>。</summary>
    public const int DailyRightEmptySlots = 8;

    public static int ResolveViewCount(int totalCount, int preferredCount = DefaultViewCount)
    {
        if (totalCount <= 0)
        {
            return 0;
        }

        // A non-positive preference falls back to 126, and the count never exceeds the data, so 50
        // bars gives 50.
        return Math.Min(preferredCount <= 0 ? DefaultViewCount : preferredCount, totalCount);
    }

    public static int ResolveStartPinnedToEnd(int totalCount, int viewCount)
    {
        if (totalCount <= 0 || viewCount <= 0)
        {
            return 0;
        }

        // With 300 bars and a 126-bar view, the latest window starts at 174.
        return Math.Max(0, totalCount - viewCount);
    }

    public static int ClampStart(int start, int totalCount, int viewCount)
    {
        if (totalCount <= 0 || viewCount <= 0)
        {
            return 0;
        }

        var maxStart = Math.Max(0, totalCount - viewCount);
        return Math.Clamp(start, 0, maxStart);
    }

    public static int ShiftByBars(int start, int totalCount, int viewCount, int deltaBars)
    {
        return ClampStart(start + deltaBars, totalCount, viewCount);
    }

    public static bool IsPinnedToLatest(int viewStart, int viewCount, int totalCount)
    {
        if (totalCount <= 0 || viewCount <= 0)
        {
            return false;
        }

        var clampedStart = ClampStart(viewStart, totalCount, viewCount);
        // Pinned means the clamped window reaches the last bar, so a start far past the end counts
        // as pinned once clamped.
        var visibleCount = Math.Min(viewCount, totalCount - clampedStart);
        return visibleCount > 0 && clampedStart + visibleCount >= totalCount;
    }

    /// <summary>
    /// 滚轮缩放：以锚点 K 根为中心，改变可见根数（最右一根锁定用 ResolveStartPinnedToEnd + 调用方传 anchor=最后一根）。
    /// </summary>
    public static bool TryZoom(
        ref int viewStart,
        ref int viewCount,
        int totalCount,
        bool zoomIn,
        int anchorGlobalIndex,
        int minViewCount = MinViewCount)
    {
        if (totalCount < 2 || viewCount < 2)
        {
            return false;
        }

        // The floor is at least 2 and never above totalCount, so the clamp below stays valid with
        // little data.
        var min = Math.Min(Math.Max(2, minViewCount), totalCount);
        // Each notch moves an eighth of the current count, at least one bar, so 126 zooms in by 15
        // to 111.
        var step = Math.Max(1, viewCount / 8);
        var nextCount = zoomIn ? viewCount - step : viewCount + step;
        nextCount = Math.Clamp(nextCount, min, totalCount);

        if (nextCount == viewCount)
        {
            return false;
        }

        var anchor = Math.Clamp(anchorGlobalIndex, 0, totalCount - 1);
        // The ratio is the anchor's relative position in the old window, reused so the anchor
        // keeps its place. Start 0, count 126 and anchor 125 give ratio 1, so the next start is
        // 125 - 110 = 15 for 111 bars.
        var ratio = viewCount <= 1 ? 0.5 : (anchor - viewStart) / (double)(viewCount - 1);
        var nextStart = anchor - (int)Math.Round(ratio * (nextCount - 1));
        nextStart = ClampStart(nextStart, totalCount, nextCount);

        if (nextStart == viewStart && nextCount == viewCount)
        {
            return false;
        }

        viewStart = nextStart;
        viewCount = nextCount;
        return true;
    }

    public static string FormatStatus(int start, int viewCount, int totalCount)
    {
        if (totalCount <= 0 || viewCount <= 0)
        {
            return IndexMarketDailyViewportCopyPresenter.Empty;
        }

        // Shows a 1-based inclusive range: start 0, count 126 and total 300 give 1 to 126 of 300.
        var end = Math.Min(totalCount, start + viewCount);
        return IndexMarketDailyViewportCopyPresenter.FormatRange(start + 1, end, totalCount);
    }

    public static int ClampViewCount(int count, int totalCount, int minViewCount = MinViewCount)
    {
        if (totalCount <= 0)
        {
            return 0;
        }

        var min = Math.Max(1, minViewCount);
        // The lower bound is the minimum capped at totalCount, so with 10 bars any smaller count
        // becomes 10 even though MinViewCount is 20.
        return Math.Clamp(count, Math.Min(min, totalCount), totalCount);
    }

    /// <summary>十字线命中下标须落在当前可见根数内，避免 OnValuesPointerMoved 越界写 TextBlock。</summary>
    public static int ClampHoverIndex(int hoverIndex, int visibleCount)
    {
        if (visibleCount <= 0)
        {
            return -1;
        }

        // An out-of-range hover is pulled to the nearest visible bar rather than rejected; -1
        // means nothing is visible.
        return Math.Clamp(hoverIndex, 0, visibleCount - 1);
    }

    /// <summary>与 Canvas 绘制同源的可见根数。</summary>
    public static int ResolveVisibleCount(int viewStart, int viewCount, int totalCount)
    {
        var safeStart = ClampStart(viewStart, totalCount, viewCount);
        if (totalCount <= 0 || viewCount <= 0)
        {
            return 0;
        }

        // The result is below viewCount only when the data after the clamped start is shorter,
        // which happens when totalCount is less than viewCount.
        return Math.Min(viewCount, totalCount - safeStart);
    }

    /// <summary>
    /// 悬浮图列：<c>Legend</c> 表头时间与 O/C 须为 <c>ViewStart + hoverIndex</c>；无悬浮则绘区最右一根。
    /// </summary>
    public static int ResolveLegendAbsoluteIndex(int viewStart, int visibleCount, int hoverIndex)
    {
        // With nothing visible it still returns a non-negative start. Otherwise an invalid hover
        // falls back to the rightmost visible bar, so start 174, 126 visible and hover -1 give
        // 299.
        if (visibleCount <= 0)
        {
            return Math.Max(0, viewStart);
        }

        if (hoverIndex >= 0 && hoverIndex < visibleCount)
        {
            return viewStart + hoverIndex;
        }

        return viewStart + Math.Max(0, visibleCount - 1);
    }

    public static int MaxCount(int a, int b) => Math.Max(a, b);

    public static int MinCount(int a, int b) => Math.Min(a, b);
}
