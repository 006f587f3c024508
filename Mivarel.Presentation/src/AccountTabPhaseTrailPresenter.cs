/*
 * Reads a fixed-capacity ring buffer oldest first and keeps the entries whose tick lies in an
 * inclusive window. Each kept entry is formatted as an offset from the window start. BuildFromRing
 * maps each logical position to a physical slot via ResolveReadIndex and fetches it through the
 * caller's accessor, so the caller keeps the buffer.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>账号页 Phase 尾迹格式化与时间窗内筛选（纯展示层，无 WPF/Diagnostics 依赖）。</summary>
public static class AccountTabPhaseTrailPresenter
{
    public const int DefaultCapacity = 128;

    public readonly record struct TrailEntry(long Tick, long Seq, string Name);

    /// <summary>从环形缓冲读取时，写指针 <paramref name="nextWrite"/> 之前最老条目下标。</summary>
    public static int ResolveReadIndex(int nextWrite, int count, int i, int capacity) =>
        (nextWrite - count + i + capacity * 2) % capacity;

    /// <summary>
    /// For example, tick 1250, window start 1000, seq 7 and name Load give "+250ms #7 Load".
    /// </summary>
    public static string FormatHit(long tick, long fromInclusive, long seq, string name) =>
        $"+{tick - fromInclusive}ms #{seq} {name}";

    /// <param name="getAt">按逻辑下标返回缓冲内条目（拷贝快照，避免 ref 闭包）。</param>
    public static string[] BuildFromRing(
        int capacity,
        int nextWrite,
        int count,
        long fromInclusive,
        long toInclusive,
        Func<int, TrailEntry> getAt)
    {
        ArgumentNullException.ThrowIfNull(getAt);
        if (count <= 0 || capacity <= 0)
            return Array.Empty<string>();

        var buf = new List<string>(8);
        for (var i = 0; i < count; i++)
        {
            // Adding twice the capacity keeps the dividend non-negative before %. For example,
            // capacity 128, nextWrite 3, count 5 and i 0 give (3-5+0+256)%128 = 126.
            var ri = ResolveReadIndex(nextWrite, count, i, capacity);
            var e = getAt(ri);
            if (e.Tick < fromInclusive || e.Tick > toInclusive) continue;
            buf.Add(FormatHit(e.Tick, fromInclusive, e.Seq, e.Name));
        }

        return buf.ToArray();
    }
}
