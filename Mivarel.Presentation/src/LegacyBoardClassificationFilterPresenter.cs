/*
 * Finds which fund codes in a set of rows pass the tracked-index and sector-theme filters, and
 * builds a key string for a filter/row combination. For each active dimension, it first takes
 * member codes from the optional lookup that are also present in the rows. It then tests each
 * remaining row against the catalog option through the matcher. When both filters are active, the
 * result is the intersection of the two sets. With no active filter it returns an empty set, just
 * as it does when nothing matches.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Resolves legacy 首页 tracked-index / sector-theme F10 filters into visible rows.
/// When both dimensions are active, only funds selected on both lists remain visible.
/// <para>
/// 解析遗留首页跟踪指数 / 板块主题 F10 过滤器对应的可见子集。
/// 两列同时非「全部」时，仅保留两边都选中的基金。
/// </para>
/// </summary>
public static class LegacyBoardClassificationFilterPresenter
{
    /// <summary>
    /// Unset ids become "-", and codes are joined in the order given, without trimming or removing
    /// duplicates. For example, index "X", theme unset and codes A,B give "X|-|A,B".
    /// </summary>
    public static string BuildMatchContextKey(
        string? trackedIndexId,
        string? sectorThemeId,
        IEnumerable<string> rowCodes)
    {
        ArgumentNullException.ThrowIfNull(rowCodes);

        var idx = FundSmartPickClassificationCatalog.IsAllOrEmpty(trackedIndexId) ? "-" : trackedIndexId!.Trim();
        var br = FundSmartPickClassificationCatalog.IsAllOrEmpty(sectorThemeId) ? "-" : sectorThemeId!.Trim();
        return idx + "|" + br + "|" + string.Join(',', rowCodes);
    }

    public static HashSet<string> BuildMatchedCodes(
        IEnumerable<(string FundId, string FundName)> rows,
        string? trackedIndexId,
        string? sectorThemeId,
        IFundSmartPickClassificationLookup? lookup)
    {
        ArgumentNullException.ThrowIfNull(rows);

        var hasIndexFilter = !FundSmartPickClassificationCatalog.IsAllOrEmpty(trackedIndexId);
        var hasBoardFilter = !FundSmartPickClassificationCatalog.IsAllOrEmpty(sectorThemeId);
        if (!hasIndexFilter && !hasBoardFilter)
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        FundSmartPickClassificationOption? indexOption = null;
        // An id missing from the catalog leaves its option null; that dimension stays active but
        // relies on the lookup alone.
        if (hasIndexFilter && FundSmartPickClassificationCatalog.TryGetTrackedIndex(trackedIndexId!, out var trackedOption))
            indexOption = trackedOption;

        FundSmartPickClassificationOption? boardOption = null;
        if (hasBoardFilter && FundSmartPickClassificationCatalog.TryGetSectorTheme(sectorThemeId!, out var themeOption))
            boardOption = themeOption;

        // Drops rows with blank ids, trims ids and turns null names into empty strings, so later
        // steps can skip null checks.
        var normalizedRows = rows
            .Where(row => !string.IsNullOrWhiteSpace(row.FundId))
            .Select(row => (FundId: row.FundId.Trim(), FundName: row.FundName ?? string.Empty))
            .ToArray();
        if (normalizedRows.Length == 0)
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // For an inactive dimension, this set of all row codes counts as pass-all.
        var rowCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var row in normalizedRows)
            rowCodes.Add(row.FundId);

        var indexMatched = hasIndexFilter
            ? BuildDimensionMatchedCodes(normalizedRows, indexOption, lookup, isSectorTheme: false, trackedIndexId!)
            : rowCodes;

        var boardMatched = hasBoardFilter
            ? BuildDimensionMatchedCodes(normalizedRows, boardOption, lookup, isSectorTheme: true, sectorThemeId!)
            : rowCodes;

        if (hasIndexFilter && hasBoardFilter)
        {
            // Both sets are new here, so the in-place IntersectWith does not touch rowCodes.
            indexMatched.IntersectWith(boardMatched);
            return indexMatched;
        }

        return hasIndexFilter ? indexMatched : boardMatched;
    }

    /// <summary>
    /// Works in two stages: first the lookup's member list limited to codes in the rows, then a
    /// check of each unmatched row against the option. With both the lookup and the option null,
    /// the result is empty.
    /// </summary>
    private static HashSet<string> BuildDimensionMatchedCodes(
        IReadOnlyList<(string FundId, string FundName)> rows,
        FundSmartPickClassificationOption? option,
        IFundSmartPickClassificationLookup? lookup,
        bool isSectorTheme,
        string catalogId)
    {
        var matched = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (lookup is not null)
        {
            var members = isSectorTheme
                ? lookup.GetSectorThemeMemberCodes(catalogId)
                : lookup.GetTrackedIndexMemberCodes(catalogId);
            foreach (var code in members)
            {
                if (string.IsNullOrWhiteSpace(code))
                    continue;
                var normalized = code.Trim();
                if (normalized.Length > 0)
                    matched.Add(normalized);
            }

            // The intersection uses matched's case-insensitive comparer, so member codes differing
            // only in case from row ids still match.
            matched.IntersectWith(rows.Select(row => row.FundId));
        }

        if (option is null)
            return matched;

        foreach (var row in rows)
        {
            var code = row.FundId;
            // Rows already matched by lookup membership skip the matcher call.
            if (matched.Contains(code))
                continue;

            if (FundSmartPickClassificationMatcher.MatchesOptionForCatalog(
                    row.FundName,
                    code,
                    option,
                    lookup,
                    isSectorTheme))
            {
                matched.Add(code);
            }
        }

        return matched;
    }
}
