/*
 * Tracks which row indexes of a table already have a queued quote fetch. AppendRange splits the
 * not-yet-queued rows of a range into segments and adds them to a FIFO queue. TryTakeNext pops
 * segments from the front of that queue. PrioritizeViewport cuts the part of a pending segment
 * that overlaps the visible rows and moves it to the front. Rows are marked when they are queued,
 * not when they are fetched, so a later call never queues them twice.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>按索引覆盖分段拉取行情,支持视口优先与去重补拉。</summary>
public sealed class ListedFundQuotePlan
{
    private readonly int _totalCount;
    /// <summary>
    /// Index i is true once row i has been placed in a segment. Flags are never cleared, not even
    /// by TryTakeNext.
    /// </summary>
    private readonly bool[] _covered;
    private readonly List<(int Offset, int Count)> _pending = [];

    public ListedFundQuotePlan(int totalCount)
    {
        _totalCount = Math.Max(0, totalCount);
        _covered = new bool[_totalCount];
    }

    /// <summary>
    /// Trace with 10 rows, rows 3 and 4 already covered, and AppendRange(0, 9, 3): this queues
    /// (0,3), (5,3) and (8,2). A covered row always ends the current segment.
    /// </summary>
    public void AppendRange(int start, int endInclusive, int chunkSize)
    {
        if (_totalCount <= 0 || chunkSize <= 0)
            return;

        // Out-of-range bounds are clamped, so a range such as (-40, 9) is treated as (0, 9).
        var clampStart = Math.Clamp(start, 0, _totalCount - 1);
        var clampEnd = Math.Clamp(endInclusive, 0, _totalCount - 1);
        if (clampEnd < clampStart)
            return;

        var cursor = clampStart;
        while (cursor <= clampEnd)
        {
            while (cursor <= clampEnd && _covered[cursor])
                cursor++;

            if (cursor > clampEnd)
                break;

            var segmentStart = cursor;
            var count = 0;
            while (cursor <= clampEnd && count < chunkSize && !_covered[cursor])
            {
                _covered[cursor] = true;
                cursor++;
                count++;
            }

            if (count > 0)
                _pending.Add((segmentStart, count));
        }
    }

    /// <summary>
    /// Segments come out in the order they were queued, apart from anything PrioritizeViewport
    /// moved to the front.
    /// </summary>
    public bool TryTakeNext(out int offset, out int count)
    {
        if (_pending.Count == 0)
        {
            offset = 0;
            count = 0;
            return false;
        }

        var next = _pending[0];
        offset = next.Offset;
        count = next.Count;
        _pending.RemoveAt(0);
        return true;
    }

    /// <summary>把与视口重叠的待拉分段提到队首;无重叠则返回 false。</summary>
    public bool PrioritizeViewport(int start, int endInclusive)
    {
        if (_pending.Count == 0)
            return false;

        var viewStart = Math.Min(start, endInclusive);
        var viewEnd = Math.Max(start, endInclusive);

        for (var i = 0; i < _pending.Count; i++)
        {
            var item = _pending[i];
            var segStart = item.Offset;
            var segEnd = item.Offset + item.Count - 1;
            if (segEnd < viewStart || segStart > viewEnd)
                continue;

            var pickStart = Math.Max(segStart, viewStart);
            var pickEnd = Math.Min(segEnd, viewEnd);
            var pickCount = pickEnd - pickStart + 1;
            if (pickCount <= 0)
                continue;

            _pending.RemoveAt(i);
            var insertAt = i;
            if (segStart < pickStart)
                _pending.Insert(insertAt++, (segStart, pickStart - segStart));
            if (pickEnd < segEnd)
                _pending.Insert(insertAt, (pickEnd + 1, segEnd - pickEnd));

            _pending.Insert(0, (pickStart, pickCount));
            return true;
        }

        return false;
    }
}
