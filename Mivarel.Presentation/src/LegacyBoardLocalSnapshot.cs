/*
 * Builds a board snapshot from local data alone: hot items first, then priority candidates built
 * from recent and favorite funds, then fallback seeds. Every source goes through the local add
 * routine, which normalizes the code, drops duplicates, stops at maxRows and numbers kept rows
 * from 1. Because sources are visited in that order, an earlier source wins a duplicate code and
 * fills the row budget first. The header joins the formatted trade day with a local snapshot
 * suffix, and the source text is built from the final row count.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.NavStore;
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

public sealed record LegacyBoardLocalSnapshot(
    string HeaderText,
    string SourceText,
    IReadOnlyList<LegacyBoardPlaceholderRow> Rows);

public static class LegacyBoardLocalSnapshotPresenter
{
    public static LegacyBoardLocalSnapshot Build(
        IReadOnlyList<HomeSnapshotHotItem> hotItems,
        IEnumerable<RecentFundViewRecord> recentFunds,
        IEnumerable<FavoriteFundRecord> favoriteFunds,
        string tradeDay,
        int maxRows = 90)
    {
        ArgumentNullException.ThrowIfNull(hotItems);
        ArgumentNullException.ThrowIfNull(recentFunds);
        ArgumentNullException.ThrowIfNull(favoriteFunds);

        var rows = new List<LegacyBoardPlaceholderRow>();
        var seenCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var index = 1;
        void add(
            string code,
            string? name,
            string? investType = null,
            string? investStyle = null)
        {
            // The capacity check comes first, so once full no code is normalized or recorded, and
            // a maxRows of zero or less yields no rows. Codes that fail normalization or repeat
            // case-insensitively are skipped without consuming an index, so row numbers stay
            // contiguous.
            if (rows.Count >= maxRows
                || !FundCodeNormalizer.TryNormalize(code, out var normalizedCode)
                || !seenCodes.Add(normalizedCode))
            {
                return;
            }

            // A blank or whitespace name becomes the fallback prefix followed by the normalized
            // code.
            var fundName = string.IsNullOrWhiteSpace(name)
                ? LegacyBoardLocalSnapshotCopyPresenter.FundNameFallbackPrefix + normalizedCode
                : name.Trim();
            rows.Add(LegacyBoardPlaceholderRowPresenter.Build(
                index,
                normalizedCode,
                fundName,
                tradeDay,
                investType,
                investStyle));
            index++;
        }

        foreach (var item in hotItems)
        {
            add(item.Code, item.Name);
        }

        foreach (var candidate in LegacyBoardUserPriorityFundCandidateProvider.Build(recentFunds, favoriteFunds))
        {
            add(candidate.Code, candidate.Name, candidate.InvestType, candidate.InvestStyle);
        }

        foreach (var fallback in LegacyBoardFallbackFundSeedProvider.GetSeeds())
        {
            add(fallback.Code, fallback.Name);
        }

        return new LegacyBoardLocalSnapshot(
            LegacyBoardStatusTextPresenter.FormatBoardDate(tradeDay) + LegacyBoardLocalSnapshotCopyPresenter.LocalSnapshotSuffix,
            LegacyBoardStatusTextPresenter.BuildLocalFallbackSourceText(rows.Count),
            rows);
    }
}
