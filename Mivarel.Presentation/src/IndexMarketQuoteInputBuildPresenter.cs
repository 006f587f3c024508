/*
 * Builds one quote input per catalog entry, in catalog order, from a fetched bar batch, falling
 * back to a kept row and finally to a zero placeholder when a bar has no positive Last. The
 * previous close is repaired in stages: a missing bar value is taken from the kept row, then from
 * the daily-history prior that ResolveStrictPriorClose computes, and GatePrevClose swaps a quoted
 * value for that prior when the two differ by more than PrevCloseRelativeTolerance and the quote
 * sits near the session open or low.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

public sealed record IndexMarketQuoteInput(
    string Code,
    string TradeDate,
    double Last,
    double PrevClose,
    double Volume,
    double Amount,
    double Open = 0,
    double High = 0,
    double Low = 0);

public static class IndexMarketQuoteInputBuildPresenter
{
    /// <summary>
    /// Relative tolerance as a fraction: 0.005 means 0.5% of the reference value.
    /// </summary>
    public const double PrevCloseRelativeTolerance = 0.005;

    public static List<IndexMarketQuoteInput> Build(
        IReadOnlyList<IndexMarketEntry> catalogEntries,
        IReadOnlyList<MarketQuoteBar> bars,
        Func<string, IndexMarketQuoteInput> tryGetKept,
        Func<string, double>? tryGetPriorCloseFromDaily = null)
    {
        var inputs = new List<IndexMarketQuoteInput>(catalogEntries.Count);
        foreach(var catalogEntry in catalogEntries)
        {
            // Case-insensitive linear scan per entry; if several bars share a code, the first one
            // wins.
            var bar = bars.FirstOrDefault(item => string.Equals(item.Code, catalogEntry.Code, StringComparison.OrdinalIgnoreCase));
            if(bar is null || bar.Last <= 0)
            {
                // Kept rows still go through the prevClose gate so a stale wrong close is not
                // republished; with no usable kept row, a zero row with an empty trade date keeps
                // one output row per catalog entry.
                var kept = tryGetKept(catalogEntry.Code);
                if(kept is not null && kept.Last > 0)
                {
                    inputs.Add(SanitizeSnapshotRow(kept, tryGetPriorCloseFromDaily));
                }
                else
                {
                    inputs.Add(new IndexMarketQuoteInput(catalogEntry.Code, string.Empty, 0, 0, 0, 0));
                }

                continue;
            }

            var prevClose = bar.PrevClose;
            if(prevClose <= 0)
            {
                // A bar with a live price but no previous close borrows the kept row's value
                // before the daily prior is consulted.
                var kept = tryGetKept(catalogEntry.Code);
                if(kept is not null && kept.PrevClose > 0)
                {
                    prevClose = kept.PrevClose;
                }
            }

            var strictPrior = 0d;
            if(tryGetPriorCloseFromDaily is not null)
            {
                strictPrior = tryGetPriorCloseFromDaily(catalogEntry.Code);
            }

            // With no quoted or kept close, the daily prior is used as is; otherwise GatePrevClose
            // decides, and it returns 0 when both are missing.
            if(prevClose <= 0 && strictPrior > 0)
            {
                prevClose = strictPrior;
            }
            else
            {
                prevClose = GatePrevClose(prevClose, bar.Open, bar.Low, strictPrior);
            }

            inputs.Add(new IndexMarketQuoteInput(
                catalogEntry.Code,
                bar.TradeDate ?? string.Empty,
                bar.Last,
                prevClose,
                bar.Volume,
                bar.Amount,
                bar.Open,
                bar.High,
                bar.Low));
        }

        return inputs;
    }

    /// <summary>Most recent T-1 close from daily history by <c>TradeDate</c> (ordinal compare), for snapshot prevClose gate.</summary>
    public static double ResolveStrictPriorClose(IReadOnlyList<MarketDailyBar>? bars)
    {
        if(bars is null || bars.Count == 0)
        {
            return 0;
        }

        // Ordinal ordering matches chronology only when every TradeDate uses the same fixed-width
        // format.
        var ordered = bars
            .Where(bar => bar.Close > 0 && !string.IsNullOrWhiteSpace(bar.TradeDate))
            .OrderBy(bar => bar.TradeDate, StringComparer.Ordinal)
            .ToList();
        if(ordered.Count == 0)
        {
            return 0;
        }

        var latest = ordered[^1];
        // Scans back for the first strictly earlier date, so rows sharing the latest TradeDate are
        // skipped rather than returned as the prior close.
        for(var index = ordered.Count - 2; index >= 0; index--)
        {
            if(string.CompareOrdinal(ordered[index].TradeDate, latest.TradeDate) < 0 && ordered[index].Close > 0)
            {
                return ordered[index].Close;
            }
        }

        // When every usable row has the same date, the latest row's own PrevClose is the only
        // prior available.
        return latest.PrevClose > 0 ? latest.PrevClose : 0;
    }

    public static double GatePrevClose(double quotePrevClose, double open, double low, double strictPriorClose)
    {
        if(quotePrevClose <= 0)
        {
            return strictPriorClose > 0 ? strictPriorClose : 0;
        }

        if(strictPriorClose <= 0)
        {
            return quotePrevClose;
        }

        // Example: quote 3000, prior 3100 gives 100/3100 ≈ 0.032 > 0.005; with low 2990,
        // |3000−2990|/2990 ≈ 0.0033 is within tolerance, so 3100 is returned. A quote of 3099
        // differs by about 0.0003 and is kept.
        if(Math.Abs(quotePrevClose - strictPriorClose) / strictPriorClose > PrevCloseRelativeTolerance
            && IsNearSessionFloor(quotePrevClose, open, low))
        {
            return strictPriorClose;
        }

        return quotePrevClose;
    }

    public static bool IsNearSessionFloor(double prevClose, double open, double low)
    {
        if(prevClose <= 0)
        {
            return false;
        }

        // Low is checked before open; a zero or negative low or open is skipped rather than
        // dividing by it.
        if(low > 0 && Math.Abs(prevClose - low) / low <= PrevCloseRelativeTolerance)
        {
            return true;
        }

        if(open > 0 && Math.Abs(prevClose - open) / open <= PrevCloseRelativeTolerance)
        {
            return true;
        }

        return false;
    }

    public static bool IsBroadAshareIndex(string? code)
    {
        // Trimming and upper-casing let lowercase or padded input match the fixed code set below.
        var normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
        return normalized is "1A0001" or "000001" or "000300" or "399001" or "399300"
            or "SH1A0001" or "SZ399001" or "SH000300";
    }

    public static double SanitizeSnapshotPrevClose(string code, double prevClose, double open, double low, double strictPriorClose = 0)
    {
        // Codes outside the fixed set are returned unchanged, even when prevClose is zero or
        // negative.
        if(!IsBroadAshareIndex(code))
        {
            return prevClose;
        }

        return GatePrevClose(prevClose, open, low, strictPriorClose);
    }

    private static IndexMarketQuoteInput SanitizeSnapshotRow(
        IndexMarketQuoteInput kept,
        Func<string, double>? tryGetPriorCloseFromDaily)
    {
        var strictPrior = tryGetPriorCloseFromDaily is not null
            ? tryGetPriorCloseFromDaily(kept.Code)
            : 0;
        var gated = GatePrevClose(kept.PrevClose, kept.Open, kept.Low, strictPrior);
        // When the gate changed nothing, the kept instance itself is returned instead of a copy.
        if(Math.Abs(gated - kept.PrevClose) < 1e-9)
        {
            return kept;
        }

        return new IndexMarketQuoteInput(kept.Code, kept.TradeDate, kept.Last, gated, kept.Volume, kept.Amount, kept.Open, kept.High, kept.Low);
    }
}
