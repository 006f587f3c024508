/*
 * Pure numeric helpers and constants for chunked quote fetching, range clamping and picker sizing.
 * Every method is a stateless calculation that performs no I/O.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>挂牌基金行情分片计划:纯数值钳制与节流常量(无东财/NuGet 依赖)。</summary>
public static class ListedFundQuotePlanMetricsPresenter
{
    public const int NearBufferRows = 40;
    public const int MinFirstChunkRows = 8;
    public const int DefaultQuoteChunkSize = 200;
    public const int MaxQuoteInFlight = 1;
    public const double ManagerPickerMaxHeight = 320d;
    public const double ManagerPickerRowHeight = 44d;
    public const double ManagerPickerChrome = 16d;

    public static int NormalizeTotalCount(int totalCount) => Math.Max(0, totalCount);

    /// <summary>把闭区间 [startRaw, endRaw] 收敛到 [0, totalCount-1];totalCount 不大于 0 时返回 (0, -1)。</summary>
    public static (int Start, int EndInclusive) ClampInclusiveRange(int startRaw, int endRaw, int totalCount)
    {
        if (totalCount <= 0)
            return (0, -1);

        // Each end is clamped on only one side. The result can therefore have start greater than
        // end, for example (50, 10), which means an empty range.
        var start = Math.Max(0, startRaw);
        var end = Math.Min(totalCount - 1, endRaw);
        return (start, end);
    }

    /// <summary>
    /// Returns the rows left from cursor through end, capped at pageSize. For example, pageSize
    /// 200, end 449 and cursor 400 give 50.
    /// </summary>
    public static int ResolvePageCount(int pageSize, int end, int cursor) =>
        Math.Min(pageSize, end - cursor + 1);

    /// <summary>含首尾的视口切片范围钳制。</summary>
    public static (int Start, int EndInclusive) ClampViewport(int first, int last, int totalCount)
    {
        if (totalCount <= 0)
            return (0, -1);

        // Both ends are clamped independently, so an inverted input stays inverted.
        var start = Math.Clamp(first, 0, totalCount - 1);
        var end = Math.Clamp(last, 0, totalCount - 1);
        return (start, end);
    }

    /// <summary>分段 [offset..offset+count) 与视口 [viewStart..viewEnd] 的交集(含首尾)。</summary>
    public static (int Start, int EndInclusive) ResolveSegmentIntersection(int offset, int count, int viewStart, int viewEnd)
    {
        var segmentEnd = offset + count - 1;
        // If the segment and the view do not overlap, start comes out greater than end. Callers
        // must check for this.
        var intersectStart = Math.Max(offset, viewStart);
        var intersectEnd = Math.Min(segmentEnd, viewEnd);
        return (intersectStart, intersectEnd);
    }

    /// <summary>分片大小不超过 chunkSize,且至少 minFirstChunkRows(若 chunk 更小则取 chunkSize)。</summary>
    public static int ResolveFirstChunkSize(int viewportRows, int chunkSize, int minFirstChunkRows = MinFirstChunkRows) =>
        Math.Clamp(viewportRows, Math.Min(minFirstChunkRows, Math.Max(1, chunkSize)), Math.Max(1, chunkSize));

    /// <summary>
    /// Worked examples: 5 candidates give 44 * 5 + 16 = 236, while 7 candidates give 324, which is
    /// capped at 320.
    /// </summary>
    public static double ResolveManagerPickerHeight(int candidateCount) =>
        Math.Min(ManagerPickerMaxHeight, ManagerPickerRowHeight * candidateCount + ManagerPickerChrome);

    /// <summary>挂牌清单行字号与基金页官方数据表一致（1 位小数）。</summary>
    public static double RoundBoardFontSize(double boardRowFontSize) =>
        Math.Round(boardRowFontSize, 1);
}
