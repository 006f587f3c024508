/*
 * Capture records each trimmed code's published row before a fetch starts; after the fetch,
 * RemoveChangedSinceRequest reads the published rows again and drops bars whose code's row no
 * longer equals the captured one, so an older fetch cannot overwrite a newer update. Bars for
 * codes missing from the snapshot pass through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>
/// Drops per-bar transport updates when that bar changed after the fetch was captured.
/// </summary>
public static class IndexMarketQuoteRequestGuard
{
    public static IReadOnlyDictionary<string, IndexMarketQuoteInput?> Capture(
        IEnumerable<string> codes,
        Func<string, IndexMarketQuoteInput?> tryGetPublished)
    {
        var snapshot = new Dictionary<string, IndexMarketQuoteInput?>(StringComparer.OrdinalIgnoreCase);
        foreach(var code in codes)
        {
            var trimmed = code.Trim();
            if(string.IsNullOrEmpty(trimmed))
            {
                continue;
            }

            snapshot[trimmed] = tryGetPublished(trimmed);
        }

        return snapshot;
    }

    public static MarketQuoteBatch RemoveChangedSinceRequest(
        MarketQuoteBatch batch,
        IReadOnlyDictionary<string, IndexMarketQuoteInput?> requestSnapshot,
        Func<string, IndexMarketQuoteInput?> tryGetPublished)
    {
        var kept = new List<MarketQuoteBar>(batch.Items.Count);
        var droppedStale = 0;
        foreach(var item in batch.Items)
        {
            var code = item.Code.Trim();
            if(requestSnapshot.TryGetValue(code, out var before))
            {
                var after = tryGetPublished(code);
                // Records compare by value, so a rebuilt but identical row counts as unchanged,
                // and null before and null after also count as unchanged.
                if(!Equals(before, after))
                {
                    droppedStale++;
                    continue;
                }
            }

            kept.Add(item);
        }

        // Returns the original batch instance when nothing was dropped.
        return droppedStale == 0
            ? batch
            : batch with { Items = kept };
    }
}
