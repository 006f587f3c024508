/*
 * Estimates how many skeleton rows fill a viewport: it divides the viewport height by the row
 * height, rounds up and clamps the result to a row range.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 准备页骨架占位行数：按视口高度估算。
/// </summary>
public static class AccountSkeletonViewportRowCountPresenter
{
    /// <summary>下限行数；视口高度无效时使用。</summary>
    public const int MinRowCount = 3;

    /// <summary>上限行数。</summary>
    public const int MaxRowCount = 40;

    /// <summary>
    /// 视口高度与行高有效时返回限制在上下限之间的 <c>ceil(viewportHeight / rowHeight)</c>，否则返回 <paramref name="minRows"/>。
    /// </summary>
    public static int Resolve(
        double viewportHeight,
        double rowHeight = 22,
        int minRows = MinRowCount,
        int maxRows = MaxRowCount)
    {
        // A minimum below 1 is raised to 1, and a maximum below the minimum is raised to it, so
        // the range is never inverted.
        if (minRows < 1)
            minRows = 1;
        if (maxRows < minRows)
            maxRows = minRows;
        if (double.IsNaN(viewportHeight) || double.IsInfinity(viewportHeight) || viewportHeight <= 0
            || double.IsNaN(rowHeight) || double.IsInfinity(rowHeight) || rowHeight <= 0)
            return minRows;

        // With row height 22: a height of 500 gives ceil(22.7)=23; 1000 gives 46, capped to 40; 30
        // gives 2, raised to 3.
        var raw = (int)Math.Ceiling(viewportHeight / rowHeight);
        if (raw < minRows)
            return minRows;
        return raw <= maxRows ? raw : maxRows;
    }
}
