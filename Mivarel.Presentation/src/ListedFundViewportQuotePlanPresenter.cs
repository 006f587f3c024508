/*
 * Builds a ListedFundQuotePlan for one viewport. It queues the visible rows first, then every row
 * above them, then every row below. Without a viewport, it queues the whole table from top to
 * bottom. The diagnostic message names the branch taken: "empty", "viewport-first" or
 * "fallback=top-down".
 */
using System;

namespace Mivarel.Presentation;

/// <summary>按视口可见行范围（含首尾）构建挂牌基金行情分片计划。</summary>
public static class ListedFundViewportQuotePlanPresenter
{
    public readonly record struct ViewportRange(int Start, int EndInclusive);

    public readonly record struct BuildResult(
        ListedFundQuotePlan Plan,
        string DiagMessage);
    
    /// <summary>分片顺序：视口整段优先，其上全部行，其下全部行；无视口时全表自上而下。</summary>
    /// <param name="minFirstChunk">视口首片下限（不超过 chunkSize）。</param>
    public static BuildResult Build(
        int totalCount,
        int chunkSize,
        ViewportRange? viewport,
        int minFirstChunk = ListedFundQuotePlanMetricsPresenter.MinFirstChunkRows)
    {
        var plan = new ListedFundQuotePlan(totalCount);
        if (totalCount <= 0 || chunkSize <= 0)
            return new BuildResult(plan, "empty");

        if (viewport is { } vp)
        {
            // Swapped or out-of-range viewport bounds are ordered and clamped to the table before
            // they are used.
            var viewStart = Math.Clamp(Math.Min(vp.Start, vp.EndInclusive), 0, totalCount - 1);
            var viewEnd = Math.Clamp(Math.Max(vp.Start, vp.EndInclusive), 0, totalCount - 1);
            var viewRows = viewEnd - viewStart + 1;
            // The first chunk is at least as large as the viewport, so the visible rows normally
            // form one segment, even when that is larger than chunkSize. For example, viewport
            // 100..399 with chunk 200 queues (100,300) and then (0,100).
            var viewFirst = Math.Max(viewRows, Math.Min(minFirstChunk, chunkSize));
            plan.AppendRange(viewStart, viewEnd, viewFirst);
            if (viewStart > 0)
                plan.AppendRange(0, viewStart - 1, chunkSize);
            if (viewEnd < totalCount - 1)
                plan.AppendRange(viewEnd + 1, totalCount - 1, chunkSize);

            return new BuildResult(plan, "viewport-first");
        }

        plan.AppendRange(0, totalCount - 1, chunkSize);
        return new BuildResult(plan, "fallback=top-down");
    }
}
