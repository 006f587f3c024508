/*
 * Decides whether index quotes stream live and how often they refresh. IsLiveTransportEligible
 * rejects blank codes and codes starting with "BK", then asks the session timeline whether the
 * entry's session is open at the optional now. ResolveCadence runs each entry through that check
 * and through ResolveGranularity to pick a live, closed or background interval. The two
 * FilterOpenSessionCodesCsv overloads apply the same check to build a comma-joined code list.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

public static class IndexMarketQuoteTransportPresenter
{
    /// <summary>
    /// AnySessionOpen is false both when surfaces are hidden and when nothing is open, and
    /// FinestGranularity is then Minute.
    /// </summary>
    public readonly record struct CadenceDecision(
        bool AnySessionOpen,
        IndexMarketQuoteTransportGranularity FinestGranularity,
        TimeSpan Interval);

    public static IndexMarketQuoteTransportGranularity ResolveGranularity(IndexMarketEntry entry)
    {
        // "BK"-prefixed codes get Minute before the category is read, whatever their category.
        if (entry.Code.StartsWith("BK", StringComparison.OrdinalIgnoreCase))
        {
            return IndexMarketQuoteTransportGranularity.Minute;
        }

        // The six listed categories get Second, and any other category falls through to Minute.
        return entry.Category switch
        {
            IndexMarketCategory.AShare => IndexMarketQuoteTransportGranularity.Second,
            IndexMarketCategory.HongKong => IndexMarketQuoteTransportGranularity.Second,
            IndexMarketCategory.US => IndexMarketQuoteTransportGranularity.Second,
            IndexMarketCategory.NonUS => IndexMarketQuoteTransportGranularity.Second,
            IndexMarketCategory.CommoditySpot => IndexMarketQuoteTransportGranularity.Second,
            IndexMarketCategory.Crypto => IndexMarketQuoteTransportGranularity.Second,
            _ => IndexMarketQuoteTransportGranularity.Minute,
        };
    }

    public static IndexMarketQuoteTransportGranularity ResolveGranularity(string code, IndexMarketCategory category)
    {
        // Only Code and Category affect the result, so the other constructor arguments are
        // placeholders; a null code becomes empty, which fails the "BK" test and leaves the
        // category to decide.
        return ResolveGranularity(new IndexMarketEntry(code ?? string.Empty, code ?? string.Empty, category, 0, IndexMarketListSection.AShareBroad));
    }

    public static bool IsLiveTransportEligible(IndexMarketEntry entry, DateTime? now = null)
    {
        if (string.IsNullOrWhiteSpace(entry.Code))
        {
            return false;
        }

        // "BK" codes are never live, even while their session is open.
        if (entry.Code.StartsWith("BK", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return IndexMarketSessionTimeline.IsSessionOpen(IndexMarketSessionTimeline.Resolve(entry), now);
    }

    public static CadenceDecision ResolveCadence(
        IEnumerable<IndexMarketEntry> entries,
        bool quoteSurfacesVisible,
        DateTime? now = null)
    {
        // Hidden surfaces return before the entries are enumerated at all.
        if (!quoteSurfacesVisible)
        {
            return new CadenceDecision(false, IndexMarketQuoteTransportGranularity.Minute, IndexMarketPollInterval.BackgroundInterval);
        }

        var anyOpen = false;
        var finest = IndexMarketQuoteTransportGranularity.Minute;
        foreach (var entry in entries)
        {
            if (!IsLiveTransportEligible(entry, now))
            {
                continue;
            }

            anyOpen = true;
            var granularity = ResolveGranularity(entry);
            // Second is the finest level, so the loop stops at the first eligible Second entry
            // because no later entry can change the result.
            if (granularity == IndexMarketQuoteTransportGranularity.Second)
            {
                finest = IndexMarketQuoteTransportGranularity.Second;
                break;
            }
        }

        // An empty sequence, or one whose entries are all ineligible, ends here with
        // ClosedInterval.
        if (!anyOpen)
        {
            return new CadenceDecision(false, IndexMarketQuoteTransportGranularity.Minute, IndexMarketPollInterval.ClosedInterval);
        }

        // Example: one "BK" entry (skipped) and one open AShare entry give (true, Second,
        // ResolveLive(Second)).
        return new CadenceDecision(true, finest, IndexMarketPollInterval.ResolveLive(finest));
    }

    public static string FilterOpenSessionCodesCsv(IEnumerable<IndexMarketEntry> entries, DateTime? now = null)
    {
        var codes = new List<string>();
        foreach (var entry in entries)
        {
            if (IsLiveTransportEligible(entry, now))
            {
                codes.Add(entry.Code);
            }
        }

        // Returns an empty string when no entry qualifies.
        return string.Join(",", codes);
    }

    public static string FilterOpenSessionCodesCsv(
        string? codesCsv,
        IReadOnlyDictionary<string, IndexMarketEntry>? byCode = null,
        DateTime? now = null)
    {
        if (string.IsNullOrWhiteSpace(codesCsv))
        {
            return string.Empty;
        }

        var filtered = new List<string>();
        // Entries are trimmed and blanks dropped, so " 000001, ,BK01" yields the candidates
        // "000001" and "BK01".
        foreach (var raw in codesCsv.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            if (raw.StartsWith("BK", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            IndexMarketEntry entry;
            // A dictionary hit holding null is treated as a miss and falls through to the catalog.
            if (byCode is not null && byCode.TryGetValue(raw, out var known) && known is not null)
            {
                entry = known;
            }
            else
            {
                // A code unknown to both sources is judged against an AShare entry's session.
                entry = IndexMarketCatalog.FindByCode(raw) ?? new IndexMarketEntry(raw, raw, IndexMarketCategory.AShare, 0, IndexMarketListSection.AShareBroad);
            }

            if (IsLiveTransportEligible(entry, now))
            {
                // The trimmed input code is emitted, not the resolved entry's Code.
                filtered.Add(raw);
            }
        }

        return string.Join(",", filtered);
    }
}
