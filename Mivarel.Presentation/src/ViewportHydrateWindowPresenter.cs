using System;

namespace Mivarel.Presentation;

/// <summary>
/// 虚拟化表格的「视口水合窗口」纯计算（精华vol《轨道B 数据流》数据驱动布局 + 轨道A 弹性）。
/// 输入：总行数、当前视口的首/末 RowIndex；输出：应把哪一段原始 RowIndex 喂给下行，
/// 让补全资源优先服务当前看得见的小区间，而不是整表从头铺一遍。
///
/// 平台无关（无 Avalonia 引用），方便单测。
/// 与 SSE push 互补：本窗口只限定「静态水合」（REST/批量回填），push 入口仍走全表。
/// </summary>
public static class ViewportHydrateWindowPresenter
{
    /// <summary>默认热区上下缓冲行数。视口本身已被覆盖，这里只补偿 lag/过滚动窗口。</summary>
    public const int DefaultBufferRows = 12;

    /// <summary>
    /// 当视口首/末索引不可用（贴树刚完成、SizeChanged 尚未触发、initialFill 启发式之前）时的兜底。
    /// 默认按 ~40 行预填充（典型 16-行表高，2 屏缓冲）。
    /// </summary>
    public const int DefaultFallbackVisibleRows = 40;

    /// <summary>
    /// 用首/末可见行索引推导水合窗口。两个索引都是 0-based 闭区间 [firstVisible, lastVisible]。
    /// </summary>
    public static Window Resolve(int totalCount, int firstVisible, int lastVisible, int bufferRows = DefaultBufferRows)
    {
        // Every invalid input returns the empty window [0,0), never an exception.
        if (totalCount <= 0)
        {
            return new Window(0, 0);
        }

        bufferRows = Math.Max(0, bufferRows);

        if (firstVisible < 0 || lastVisible < firstVisible)
        {
            return new Window(0, 0);
        }

        // For example, 100 rows, visible 30..40 and buffer 12 give [18,53).
        var start = Math.Clamp(firstVisible - bufferRows, 0, totalCount);
        var endExclusive = Math.Clamp(lastVisible + 1 + bufferRows, 0, totalCount);
        // Reachable when firstVisible is past totalCount, since start clamps to totalCount and end
        // does not exceed it.
        if (start > endExclusive)
        {
            return new Window(0, 0);
        }

        return new Window(start, endExclusive);
    }

    /// <summary>
    /// 兜底：首/末索引不可用时返回 <c>[0, fallbackVisibleRows + bufferRows)</c>，
    /// 让树刚贴好、SizeChanged 尚未 settle 的几帧仍有窗口化效果。
    /// </summary>
    public static Window ResolveOrFallbackHead(
        int totalCount,
        int? firstVisible,
        int? lastVisible,
        int bufferRows = DefaultBufferRows,
        int fallbackVisibleRows = DefaultFallbackVisibleRows)
    {
        if (totalCount <= 0)
        {
            return new Window(0, 0);
        }

        // Valid indices take the normal path even when they exceed totalCount; Resolve clamps
        // them.
        if (firstVisible is { } first && lastVisible is { } last && last >= first && first >= 0)
        {
            return Resolve(totalCount, first, last, bufferRows);
        }

        bufferRows = Math.Max(0, bufferRows);
        fallbackVisibleRows = Math.Max(0, fallbackVisibleRows);
        // By default the head window is [0,52), clamped to the row count.
        var endExclusive = Math.Clamp(fallbackVisibleRows + bufferRows, 0, totalCount);
        return new Window(0, endExclusive);
    }

    /// <summary>
    /// 是否在该窗口（半开区间 [Start, EndExclusive)）内。便于下行做「视口命中」短路（如 detail 已铺开但窗口外时丢弃 REST 结果）。
    /// </summary>
    public static bool Contains(in Window window, int rowIndex)
        => rowIndex >= window.Start && rowIndex < window.EndExclusive;

    /// <summary>
    /// [start, endExclusive) 半开区间；IsEmpty=true 表示当前不该水合（树刚清、视口未铺开、无可见行）。
    /// </summary>
    public readonly record struct Window(int Start, int EndExclusive)
    {
        /// <summary>
        /// Never negative, even for a hand-built window with Start &gt; EndExclusive.
        /// </summary>
        public int Length => Math.Max(0, EndExclusive - Start);

        public bool IsEmpty => Length <= 0;
    }
}
