/*
 * Produces one quote input per catalog entry by choosing between a fallback row and the per-code
 * published snapshot. The published row wins when its Last is positive and either the fallback has
 * no positive Last or the published TradeDate is not older; otherwise a fallback with a positive
 * Last is used, and a zero placeholder fills the rest.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>Merges catalog fallback rows with per-code published snapshots (fresher trade date wins).</summary>
public static class IndexMarketQuoteInputMergePresenter
{
    public static List<IndexMarketQuoteInput> MergeWithPublished(
        IReadOnlyList<IndexMarketEntry> catalogEntries,
        IReadOnlyList<IndexMarketQuoteInput> fallbackInputs,
        Func<string, IndexMarketQuoteInput?> tryGetPublished)
    {
        var fallbackByCode = new Dictionary<string, IndexMarketQuoteInput>(StringComparer.OrdinalIgnoreCase);
        foreach(var input in fallbackInputs)
        {
            if(!string.IsNullOrWhiteSpace(input.Code))
            {
                // Keys are trimmed and case-insensitive, and a later duplicate code overwrites an
                // earlier one; lookups use the catalog code untrimmed.
                fallbackByCode[input.Code.Trim()] = input;
            }
        }

        var merged = new List<IndexMarketQuoteInput>(catalogEntries.Count);
        foreach(var catalogEntry in catalogEntries)
        {
            fallbackByCode.TryGetValue(catalogEntry.Code, out var fallbackInput);
            var publishedInput = tryGetPublished(catalogEntry.Code);
            var hasFallbackQuote = fallbackInput is not null && fallbackInput.Last > 0;
            if(publishedInput is not null && publishedInput.Last > 0)
            {
                if(!hasFallbackQuote || PreferPublished(publishedInput, fallbackInput!))
                {
                    merged.Add(publishedInput);
                    continue;
                }
            }

            if(hasFallbackQuote)
            {
                merged.Add(fallbackInput!);
            }
            else
            {
                merged.Add(new IndexMarketQuoteInput(catalogEntry.Code, string.Empty, 0, 0, 0, 0));
            }
        }

        return merged;
    }

    private static bool PreferPublished(IndexMarketQuoteInput published, IndexMarketQuoteInput fallback)
    {
        // A blank date on either side favours the published row, and equal dates do too because
        // the ordinal comparison uses >=.
        if(string.IsNullOrWhiteSpace(published.TradeDate))
        {
            return true;
        }

        if(string.IsNullOrWhiteSpace(fallback.TradeDate))
        {
            return true;
        }

        return string.CompareOrdinal(published.TradeDate, fallback.TradeDate) >= 0;
    }
}
