/*
 * Answers smart-pick classification queries from a snapshot of sector-theme and tracked-index
 * membership lists. The constructor builds four ordinal maps once: for each of the two groupings,
 * one from group id to member fund codes and one reverse map from fund code to group ids. Codes
 * are normalized to six digits both when indexing and on every query. A code that normalizes to
 * empty is dropped from the maps and makes queries answer false or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 用通达信（TDX）板块快照构建 <see cref="IFundSmartPickClassificationLookup"/>。
/// 行业主题口 = 板块主题分组；市场指数口 = 跟踪指数分组。
/// </summary>
public sealed class FundSmartPickTdxThemeClassificationLookup : IFundSmartPickClassificationLookup
{
    /// <summary>
    /// Maps a group id to its normalized member codes; the keys keep the snapshot's ids exactly as
    /// given.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> _sectorByTheme;
    private readonly Dictionary<string, HashSet<string>> _trackedByIndex;
    /// <summary>
    /// Maps a fund code to its group ids, which lets the TryGet methods answer without scanning
    /// every group.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> _sectorThemesByFund;
    private readonly Dictionary<string, HashSet<string>> _trackedIndicesByFund;

    public FundSmartPickTdxThemeClassificationLookup(FundSmartPickTdxThemeSnapshot snapshot)
    {
        // The snapshot is read only here and copied into new sets, so later changes to its
        // dictionaries are not seen.
        ArgumentNullException.ThrowIfNull(snapshot);
        _sectorByTheme = BuildThemeIndex(snapshot.SectorThemes);
        _trackedByIndex = BuildThemeIndex(snapshot.TrackedIndices);
        _sectorThemesByFund = BuildFundReverseIndex(snapshot.SectorThemes);
        _trackedIndicesByFund = BuildFundReverseIndex(snapshot.TrackedIndices);
    }

    public bool IsInSectorTheme(string fundCode, string sectorThemeId)
    {
        // Blank ids short-circuit, and other ids are matched ordinally without trimming.
        if (string.IsNullOrWhiteSpace(sectorThemeId))
            return false;
        var code = Normalize(fundCode);
        return code.Length > 0
               && _sectorByTheme.TryGetValue(sectorThemeId, out var set)
               && set.Contains(code);
    }

    public bool IsInTrackedIndex(string fundCode, string trackedIndexId)
    {
        if (string.IsNullOrWhiteSpace(trackedIndexId))
            return false;
        var code = Normalize(fundCode);
        return code.Length > 0
               && _trackedByIndex.TryGetValue(trackedIndexId, out var set)
               && set.Contains(code);
    }

    public IReadOnlyList<string> GetSectorThemeMemberCodes(string sectorThemeId)
    {
        if (string.IsNullOrWhiteSpace(sectorThemeId)
            || !_sectorByTheme.TryGetValue(sectorThemeId, out var set))
        {
            return Array.Empty<string>();
        }

        // Sorting ordinally gives callers a stable order, and ToArray returns a fresh array so the
        // internal set is never handed out.
        return set.OrderBy(static x => x, StringComparer.Ordinal).ToArray();
    }

    public IReadOnlyList<string> GetTrackedIndexMemberCodes(string trackedIndexId)
    {
        if (string.IsNullOrWhiteSpace(trackedIndexId)
            || !_trackedByIndex.TryGetValue(trackedIndexId, out var set))
        {
            return Array.Empty<string>();
        }

        return set.OrderBy(static x => x, StringComparer.Ordinal).ToArray();
    }

    public bool TryGetInvestStyleId(string fundCode, out string investStyleId)
    {
        investStyleId = string.Empty;
        return false;
    }

    public bool TryGetTrackedIndexId(string fundCode, out string trackedIndexId)
    {
        trackedIndexId = string.Empty;
        var code = Normalize(fundCode);
        if (code.Length == 0
            || !_trackedIndicesByFund.TryGetValue(code, out var set)
            || set.Count == 0)
        {
            return false;
        }

        // HashSet enumeration order is unspecified, so for a fund in several indices the chosen id
        // is arbitrary. Callers that need every id must use the member-code methods.
        trackedIndexId = set.First();
        return true;
    }

    public bool TryGetSectorThemeId(string fundCode, out string sectorThemeId)
    {
        sectorThemeId = string.Empty;
        var code = Normalize(fundCode);
        if (code.Length == 0
            || !_sectorThemesByFund.TryGetValue(code, out var set)
            || set.Count == 0)
        {
            return false;
        }

        sectorThemeId = set.First();
        return true;
    }

    private static Dictionary<string, HashSet<string>> BuildThemeIndex(
        IReadOnlyDictionary<string, IReadOnlyList<string>> source)
    {
        var map = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        foreach (var pair in source)
        {
            // Invalid codes are skipped and duplicates collapse. A group whose list normalizes to
            // nothing still gets an empty entry, so its member-code query returns an empty array.
            var set = new HashSet<string>(StringComparer.Ordinal);
            foreach (var raw in pair.Value)
            {
                var code = Normalize(raw);
                if (code.Length > 0)
                    set.Add(code);
            }

            map[pair.Key] = set;
        }

        return map;
    }

    private static Dictionary<string, HashSet<string>> BuildFundReverseIndex(
        IReadOnlyDictionary<string, IReadOnlyList<string>> source)
    {
        var map = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        foreach (var pair in source)
        {
            foreach (var raw in pair.Value)
            {
                var code = Normalize(raw);
                // A code that normalizes to empty never gets a reverse entry.
                if (code.Length == 0)
                    continue;
                if (!map.TryGetValue(code, out var set))
                {
                    set = new HashSet<string>(StringComparer.Ordinal);
                    map[code] = set;
                }

                // For example, if fund 000001 appears under themes A and B, its set becomes {A,
                // B}.
                set.Add(pair.Key);
            }
        }

        return map;
    }

    /// <summary>
    /// The keypad presenter uses the same normalizer, so codes from both sides compare ordinally.
    /// </summary>
    private static string Normalize(string? code) =>
        FundCodeNormalizer.NormalizeSixDigit(code);
}
