/*
 * Finds, for a listed fund code, the EMA board row whose conclusion labels that fund in the browse
 * list. Codes are normalized by dropping everything up to the last colon. Candidates come first
 * from the fund's own code, then from the EmaBoardMivarelMap entry with the highest OverlapPct,
 * then from catalogs in the related-funds snapshot that list the fund. ApplyAiReadoutLabels runs
 * this per row through BuildBrowseAiReadoutLabel and ResolveBoardRow, and TryResolveParentCode
 * exposes the parent lookup on its own.
 */
using Mivarel.Application.Funds;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>
/// 为上市基金浏览项解析并写入「AI 规则」结论列（查 EMA 板件结论：本基金代码或所属指数板件）。
/// </summary>
public static class ListedFundAiReadoutPresenter
{
    /// <summary>
    /// Without an EMA snapshot, the parent comes from the board map first and otherwise from the
    /// first related catalog, with no check that any board row exists.
    /// </summary>
    public static bool TryResolveParentCode(string fundCode, IndexRelatedFundsSnapshot? relatedFunds, out string parentCode)
    {
        return TryResolveParentCode(fundCode, relatedFunds, null, out parentCode);
    }

    public static bool TryResolveParentCode(
        string fundCode,
        IndexRelatedFundsSnapshot? relatedFunds,
        MarketEmaConclusionSnapshot? ema,
        out string parentCode)
    {
        parentCode = string.Empty;
        var fund = NormalizeFundCode(fundCode);
        if (string.IsNullOrEmpty(fund))
        {
            return false;
        }

        // With a snapshot, a candidate is accepted here only if the snapshot has a row for it, so
        // a related catalog with a row wins over a map hit that has none.
        if (ema != null)
        {
            if (TryResolveParentFromEmaBoardMap(fund, out var mapped)
                && MarketTrendBoardPresenter.FindSnapshotRow(ema, mapped) != null)
            {
                parentCode = mapped;
                return true;
            }

            foreach (var candidate in EnumerateRelatedParents(fund, relatedFunds))
            {
                if (MarketTrendBoardPresenter.FindSnapshotRow(ema, candidate) != null)
                {
                    parentCode = candidate;
                    return true;
                }
            }
        }

        // When nothing matched a row, the same map and related lookups run again without the row
        // check, so true can still name a parent that is missing from the snapshot.
        if (TryResolveParentFromEmaBoardMap(fund, out parentCode))
        {
            return true;
        }

        return TryResolveParentFromRelatedFunds(fund, relatedFunds, out parentCode);
    }

    public static MarketEmaBoardRow? ResolveBoardRow(
        string fundCode,
        MarketEmaConclusionSnapshot? ema,
        IndexRelatedFundsSnapshot? relatedFunds)
    {
        var fund = NormalizeFundCode(fundCode);
        if (string.IsNullOrEmpty(fund) || ema == null)
        {
            return null;
        }

        // Unlike TryResolveParentCode, the fund's own code is tried before any parent, so a board
        // listed under the fund code itself takes priority.
        var direct = MarketTrendBoardPresenter.FindSnapshotRow(ema, fund);
        if (direct != null)
        {
            return direct;
        }

        if (TryResolveParentFromEmaBoardMap(fund, out var mapped))
        {
            var mappedRow = MarketTrendBoardPresenter.FindSnapshotRow(ema, mapped);
            if (mappedRow != null)
            {
                return mappedRow;
            }
        }

        foreach (var candidate in EnumerateRelatedParents(fund, relatedFunds))
        {
            var row = MarketTrendBoardPresenter.FindSnapshotRow(ema, candidate);
            if (row != null)
            {
                return row;
            }
        }

        return null;
    }

    public static string BuildBrowseAiReadoutLabel(
        string fundCode,
        MarketEmaConclusionSnapshot? ema,
        IndexRelatedFundsSnapshot? relatedFunds)
    {
        var row = ResolveBoardRow(fundCode, ema, relatedFunds);
        return row != null ? MarketTrendBoardPresenter.BuildBrowseAiReadoutLabel(row) : string.Empty;
    }

    public static int ApplyAiReadoutLabels(
        IReadOnlyList<ListedFundBrowseRow>? rows,
        MarketEmaConclusionSnapshot? ema,
        IndexRelatedFundsSnapshot? relatedFunds)
    {
        if (rows == null || rows.Count == 0)
        {
            return 0;
        }

        var n = 0;
        foreach (var r in rows)
        {
            var label = BuildBrowseAiReadoutLabel(r.Code, ema, relatedFunds);
            // Rows without a label are set to null rather than left alone, which clears text left
            // from an earlier snapshot; only labelled rows count toward the return value.
            if (string.IsNullOrWhiteSpace(label))
            {
                r.ApplyAiReadoutText(null);
                continue;
            }

            r.ApplyAiReadoutText(label);
            n++;
        }

        return n;
    }

    /// <summary>子基金代码 → 母板件代码（取首个包含该基金的目录）。</summary>
    public static IReadOnlyDictionary<string, string> BuildRelatedParentIndex(IndexRelatedFundsSnapshot relatedFunds)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var kvp in relatedFunds.FundsByCatalog)
        {
            if (string.IsNullOrWhiteSpace(kvp.Key) || kvp.Value == null || kvp.Value.Count == 0)
            {
                continue;
            }

            // Catalog keys are trimmed before use as parents, while fund codes go through
            // NormalizeFundCode, so the map is keyed on bare codes, compared case-insensitively.
            var parent = kvp.Key.Trim();
            foreach (var entry in kvp.Value)
            {
                var code = NormalizeFundCode(entry.Code);
                if (string.IsNullOrEmpty(code))
                {
                    continue;
                }

                // The first catalog wins: a fund listed in several catalogs keeps the parent met
                // first in FundsByCatalog enumeration order.
                if (!map.ContainsKey(code))
                {
                    map[code] = parent;
                }
            }
        }

        return map;
    }

    private static bool TryResolveParentFromRelatedFunds(
        string fund,
        IndexRelatedFundsSnapshot? relatedFunds,
        out string parentCode)
    {
        parentCode = string.Empty;
        // Returns the first parent the lazy enumeration yields, so later catalogs are never
        // scanned.
        foreach (var candidate in EnumerateRelatedParents(fund, relatedFunds))
        {
            parentCode = candidate;
            return true;
        }

        return false;
    }

    private static IEnumerable<string> EnumerateRelatedParents(string fund, IndexRelatedFundsSnapshot? relatedFunds)
    {
        if (relatedFunds == null || string.IsNullOrEmpty(fund))
        {
            yield break;
        }

        // Parents are deduplicated case-insensitively after trimming, so keys " ABC" and "abc"
        // yield one candidate.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var kvp in relatedFunds.FundsByCatalog)
        {
            if (string.IsNullOrWhiteSpace(kvp.Key) || kvp.Value == null || kvp.Value.Count == 0)
            {
                continue;
            }

            var containsFund = false;
            foreach (var entry in kvp.Value)
            {
                if (string.Equals(NormalizeFundCode(entry.Code), fund, StringComparison.OrdinalIgnoreCase))
                {
                    containsFund = true;
                    break;
                }
            }

            if (!containsFund)
            {
                continue;
            }

            var parent = kvp.Key.Trim();
            if (seen.Add(parent))
            {
                yield return parent;
            }
        }
    }

    private static bool TryResolveParentFromEmaBoardMap(string fund, out string parentCode)
    {
        parentCode = string.Empty;
        EmaBoardMivarel? best = null;
        foreach (var map in EmaBoardMivarelMap.All)
        {
            if (!string.Equals(NormalizeFundCode(map.FundCode), fund, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Strict greater-than keeps the earlier entry when OverlapPct is equal, so ties
            // resolve by the order of EmaBoardMivarelMap.All.
            if (best == null || map.OverlapPct > best.OverlapPct)
            {
                best = map;
            }
        }

        if (best == null)
        {
            return false;
        }

        parentCode = best.BoardCode;
        return true;
    }

    private static string NormalizeFundCode(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return string.Empty;
        }

        var t = raw.Trim();
        // Only the part after the last colon is kept, so " ab:510300 " becomes "510300". A
        // trailing colon, as in "ab:", leaves the text whole.
        var colon = t.LastIndexOf(':');
        if (colon >= 0 && colon < t.Length - 1)
        {
            t = t[(colon + 1)..];
        }

        return t.Trim();
    }

}
