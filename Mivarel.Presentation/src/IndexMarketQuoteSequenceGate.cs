/*
 * Begin hands out a globally increasing sequence and records it as the segment's latest; IsCurrent
 * is true only for that latest value, so results from an earlier Begin on the same segment are
 * rejected. One lock guards both the counter and the map.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>Drops older async results for the same transport segment.</summary>
public sealed class IndexMarketQuoteSequenceGate
{
    private readonly object _gate = new();
    private readonly Dictionary<string, long> _latestBySegment = new(StringComparer.OrdinalIgnoreCase);
    private long _nextSequence;

    public long Begin(string segment)
    {
        lock(_gate)
        {
            var sequence = ++_nextSequence;
            _latestBySegment[segment.Trim()] = sequence;
            return sequence;
        }
    }

    public bool IsCurrent(string segment, long sequence)
    {
        lock(_gate)
        {
            return _latestBySegment.TryGetValue(segment.Trim(), out var latest) && latest == sequence;
        }
    }
}
