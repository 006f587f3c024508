/*
 * Lists the AppendRange calls for a viewport-first order, without applying them: the visible rows
 * first, then up to NearBufferRows above, then up to NearBufferRows below, then the whole table.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>按视口构建行情分片顺序(仅纯算法,供回归测试)。</summary>
public static class ListedFundQuotePlanBuildPresenter
{
    public readonly record struct AppendRange(int Start, int EndInclusive, int ChunkSize);

    /// <summary>
    /// 视口优先:视口首窗 → 上方邻近 → 下方邻近 → 全表兜底。
    /// <paramref name="viewportFirst"/> / <paramref name="viewportLast"/> 为 null 时只返回全表兜底。
    /// </summary>
    public static IReadOnlyList<AppendRange> ResolveViewportFirstAppends(
        int totalCount,
        int chunkSize,
        int? viewportFirst,
        int? viewportLast)
    {
        var ranges = new List<AppendRange>(4);
        const int nearBufferRows = ListedFundQuotePlanMetricsPresenter.NearBufferRows;
        if (viewportFirst is int first && viewportLast is int last)
        {
            var viewRows = last - first + 1;
            var firstChunk = ListedFundQuotePlanMetricsPresenter.ResolveFirstChunkSize(viewRows, chunkSize, 8);
            ranges.Add(new AppendRange(first, last, firstChunk));
            // The neighbouring ranges are not clamped here, so first - 40 can be negative.
            // ListedFundQuotePlan.AppendRange clamps bounds and skips rows that are already
            // covered. Trace for viewport 10..29 with chunk 200: the ranges are (10,29,20),
            // (-30,9,200), (30,69,200) and (0,total-1,200).
            ranges.Add(new AppendRange(first - nearBufferRows, first - 1, chunkSize));
            ranges.Add(new AppendRange(last + 1, last + nearBufferRows, chunkSize));
        }

        ranges.Add(new AppendRange(0, totalCount - 1, chunkSize));
        return ranges;
    }
}
