/*
 * Clamps the trend chart viewport: the start index, the visible count, the inclusive end and
 * cursor indices. It also orders drag ranges. Every method returns 0 when the total is zero or
 * negative, so callers never index an empty series. ClampCount expects a start already passed
 * through ClampStart, and ResolveEndInclusive clamps the start itself.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 走势窗口视口分页与缩放公共规则。
/// </summary>
public static class FundDetailTrendViewportPresenter
{
    /// <summary>可见窗口下限。</summary>
    public const int MinVisibleCount = 1;

    /// <summary>可见窗口至少保留的端点数（缩放用下限，避免窗口被压成一个点）。</summary>
    public const int MinVisibleCountForScale = 2;

    /// <summary>把视口起点限制在 [0, total-1] 之间。</summary>
    public static int ClampStart(int visibleStart, int totalCount)
    {
        return totalCount <= 0 ? 0 : Math.Clamp(visibleStart, 0, totalCount - 1);
    }

    /// <summary>把可见数量限制在合法范围：不少于下限，最大不超过起点之后的总量；当总量为 0 取 0。</summary>
    public static int ClampCount(int visibleCount, int clampedStart, int totalCount, int minCount = MinVisibleCount)
    {
        if (totalCount <= 0 || clampedStart < 0 || clampedStart >= totalCount)
        {
            return 0;
        }

        // Example: total 10 and start 8 give a span of 2. A requested count of 5 becomes 2, and a
        // minCount of 0 is raised to 1.
        var spanFromStart = totalCount - clampedStart;
        var effectiveMin = Math.Min(Math.Max(1, minCount), spanFromStart);
        return Math.Clamp(visibleCount, effectiveMin, spanFromStart);
    }

    /// <summary>把视口起点 + 可见数量合成为闭区间右端。</summary>
    public static int ResolveEndInclusive(int visibleStart, int visibleCount, int totalCount)
    {
        // Example: total 5, start 7 and count 0 clamp the start to 4, treat the count as 1, and
        // return 4.
        var clampedStart = ClampStart(visibleStart, totalCount);
        return totalCount <= 0
            ? 0
            : Math.Clamp(clampedStart + Math.Max(1, visibleCount) - 1, clampedStart, totalCount - 1);
    }

    /// <summary>clamp 任意游标索引到 [0, total-1]。</summary>
    public static int ClampIndex(int index, int totalCount)
    {
        return totalCount <= 0 ? 0 : Math.Clamp(index, 0, totalCount - 1);
    }

    /// <summary>
    /// 把拖拽端点（左右顺序不固定）归一化到 [0, total-1]，并返回按时间顺序的 (earlyIdx, lateIdx)。
    /// </summary>
    public static (int Early, int Late) ClampOrderedRange(int startIndex, int endIndex, int totalCount)
    {
        // Example: with a total of 0, maxIndex is 0, so any drag yields (0, 0).
        var maxIndex = Math.Max(0, totalCount - 1);
        var early = Math.Clamp(Math.Min(startIndex, endIndex), 0, maxIndex);
        var late = Math.Clamp(Math.Max(startIndex, endIndex), 0, maxIndex);
        return (early, late);
    }
}
