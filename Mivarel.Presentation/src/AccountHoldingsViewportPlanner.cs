/*
 * Plans a virtualized window over rows of equal height. PlanWindow turns a scroll offset and a
 * viewport height into a row range padded by overscan rows, and the two spacer methods size the
 * blank areas above and below that range. Pass the same row height to all three, so the slice plus
 * both spacers adds up to totalCount rows.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 户口页持仓表虚拟滚动计窗（与 AccountWorkbenchPage view-engine 纯函数同款逻辑）。
/// </summary>
public static class AccountHoldingsViewportPlanner
{
    public const double RowHeight = 36d;
    public const int OverscanRows = 8;

    /// <summary>
    /// 根据滚动偏移与视口高度计算应切片的行区间 [start, start+count)。
    /// viewportHeight&lt;=0（如首帧尚未布局）时回退窗口 48。
    /// </summary>
    public static (int Start, int Count) PlanWindow(int totalCount, double verticalOffset, double viewportHeight, double rowHeight = RowHeight, int overscan = OverscanRows)
    {
        if (totalCount <= 0)
        {
            return (0, 0);
        }

        if (rowHeight <= 0d)
        {
            rowHeight = RowHeight;
        }

        if (overscan < 0)
        {
            overscan = 0;
        }

        if (viewportHeight <= 0d)
        {
            var fallback = Math.Min(totalCount, 48);
            return (0, fallback);
        }

        // For example, with offset 400, viewport 300 and the defaults: firstVisible =
        // floor(400/36) = 11 and visibleCount = ceil(8.33)+1 = 10. Then start = 3 and endExclusive
        // = min(total, 29), so 100 rows give (3, 26).
        var firstVisible = (int)Math.Floor(Math.Max(0d, verticalOffset) / rowHeight);
        var visibleCount = Math.Max(1, (int)Math.Ceiling(viewportHeight / rowHeight) + 1);
        var start = Math.Max(0, firstVisible - overscan);
        var endExclusive = Math.Min(totalCount, firstVisible + visibleCount + overscan);
        var count = Math.Max(0, endExclusive - start);

        return (start, count);
    }

    /// <summary>顶部 spacer 高度，覆盖切片之前的行数。</summary>
    public static double TopSpacerHeight(int start, double rowHeight = RowHeight)
        => start > 0 && rowHeight > 0d ? start * rowHeight : 0d;

    /// <summary>底部 spacer 覆盖剩余行数。</summary>
    public static double BottomSpacerHeight(int totalCount, int start, int count, double rowHeight = RowHeight)
    {
        if (totalCount <= 0 || rowHeight <= 0d || count < 0)
        {
            return 0d;
        }

        var endExclusive = Math.Min(totalCount, Math.Max(0, start) + Math.Max(0, count));
        var remainder = totalCount - endExclusive;
        return remainder > 0 ? remainder * rowHeight : 0d;
    }
}
