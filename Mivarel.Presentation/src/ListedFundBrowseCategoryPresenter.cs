/*
 * Builds a two-level tab structure for browsing listed funds, turns loose user keys into known
 * keys, and filters a row list down to one tab before renumbering it. FilterAndResequence takes
 * either a group key or a sub-tab key, finds the owning group and sub-tab, and hands off to
 * FilterByGroupAndSub. That method either keeps every row with money rows moved to the end, or
 * keeps only rows that MatchesSub accepts, matching by primary category or by tags. Each list it
 * returns is renumbered from 1 through WithSeq, while ApplyRowSelection separately flags the row
 * whose code matches. The tab tables are static and built once, and the class keeps no other
 * state.
 */
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

public static class ListedFundBrowseCategoryPresenter
{
    /// <summary>
    /// Group and tab keys are compared ordinally against trimmed, lowercased input, so they must
    /// stay lowercase or they can never match.
    /// </summary>
    public const string GroupAll = "all";

    public const string GroupProduct = "product";

    public const string GroupShare = "share";

    public const string GroupTheme = "theme";

    /// <summary>
    /// TabAll has the same value as GroupAll, and FilterAndResequence relies on that when it treats
    /// "all" as the unfiltered group case.
    /// </summary>
    public const string TabAll = "all";

    public const string TabMivarel = "mivarel";

    public const string TabLof = "lof";

    public const string TabMarginable = "marginable_mivarel";

    public const string TabT0 = "t0";

    public const string TabGemStar = "gem_star_fund";

    public const string TabPriorityShare = "priority_share_class_mivarel";

    /// <summary>
    /// The bond, money and cross_border sub-tab keys differ from the tags they match
    /// (bond_mivarel_sh/sz, money_mivarel, qdii_cross_border), which is why those tag strings
    /// appear as literals further down.
    /// </summary>
    public const string TabBond = "bond";

    public const string TabMoney = "money";

    public const string TabGold = "gold_mivarel";

    public const string TabTech = "tech_mivarel";

    public const string TabFutures = "futures_mivarel";

    public const string TabStockConnect = "stock_connect_mivarel";

    public const string TabCrossMarket = "cross_market_mivarel";

    public const string TabCommodityLof = "commodity_lof";

    public const string TabPreciousMetal = "precious_metal_theme";

    public const string TabRealtimeRedeem = "realtime_redeem_money";

    public const string TabCrossBorder = "cross_border";

    /// <summary>
    /// Commodity is not a sub-tab key: it comes only out of ResolvePrimaryCategory and
    /// NormalizeCategory, so NormalizeKey turns "commodity" into "all".
    /// </summary>
    public const string TabCommodity = "commodity";

    public const string TabReits = "reits";

    /// <summary>
    /// The all entry has no sub-tabs, since GetSubTabs returns an empty list for it, and
    /// FilterByGroupAndSub treats it as "no filtering".
    /// </summary>
    public static IReadOnlyList<ListedFundBrowseCategoryTab> GroupTabs { get; } =
    [
        new ListedFundBrowseCategoryTab(GroupAll, ListedFundBrowseCategoryCopyPresenter.All),
        new ListedFundBrowseCategoryTab(GroupProduct, ListedFundBrowseCategoryCopyPresenter.ProductForm),
        new ListedFundBrowseCategoryTab(GroupShare, ListedFundBrowseCategoryCopyPresenter.IndexAndShare),
        new ListedFundBrowseCategoryTab(GroupTheme, ListedFundBrowseCategoryCopyPresenter.ThemeAsset)
    ];

    /// <summary>
    /// The MIVAREL sub-tab matches by primary category, while the others match by tag, so a row can
    /// appear in more than one sub-tab.
    /// </summary>
    public static IReadOnlyList<ListedFundBrowseSubTab> ProductSubs { get; } =
    [
        new ListedFundBrowseSubTab(TabMivarel, ListedFundBrowseCategoryCopyPresenter.MivarelFund, MatchPrimaryCategory: TabMivarel),
        new ListedFundBrowseSubTab(TabLof, ListedFundBrowseCategoryCopyPresenter.LofFund, AnyOfTags: [TabLof]),
        new ListedFundBrowseSubTab(
            TabMarginable,
            ListedFundBrowseCategoryCopyPresenter.MarginableMivarel,
            AnyOfTags: [TabMarginable]),
        new ListedFundBrowseSubTab(TabT0, ListedFundBrowseCategoryCopyPresenter.T0Fund, AnyOfTags: [TabT0]),
        new ListedFundBrowseSubTab(TabGemStar, ListedFundBrowseCategoryCopyPresenter.GemStarFund,
            AnyOfTags: [TabGemStar])
    ];

    /// <summary>
    /// With a single entry, choosing the share group always filters by the priority-share tag,
    /// because that entry is also the group's default.
    /// </summary>
    public static IReadOnlyList<ListedFundBrowseSubTab> ShareSubs { get; } =
    [
        new ListedFundBrowseSubTab(
            TabPriorityShare,
            ListedFundBrowseCategoryCopyPresenter.PriorityShareMivarel,
            AnyOfTags: [TabPriorityShare])
    ];

    /// <summary>
    /// Bond is listed first, so it is the default sub-tab of the theme group. Gold, futures,
    /// commodity_lof and precious metal are separate sub-tabs here, although ResolvePrimaryCategory
    /// folds all four into commodity.
    /// </summary>
    public static IReadOnlyList<ListedFundBrowseSubTab> ThemeSubs { get; } =
    [
        new ListedFundBrowseSubTab(TabBond, ListedFundBrowseCategoryCopyPresenter.BondMivarel,
            AnyOfTags: ["bond_mivarel_sh", "bond_mivarel_sz"]),
        new ListedFundBrowseSubTab(TabMoney, ListedFundBrowseCategoryCopyPresenter.MoneyMivarel, AnyOfTags: ["money_mivarel"]),
        new ListedFundBrowseSubTab(TabGold, ListedFundBrowseCategoryCopyPresenter.GoldMivarel, AnyOfTags: [TabGold]),
        new ListedFundBrowseSubTab(TabTech, ListedFundBrowseCategoryCopyPresenter.TechMivarel, AnyOfTags: [TabTech]),
        new ListedFundBrowseSubTab(TabFutures, ListedFundBrowseCategoryCopyPresenter.FuturesMivarel,
            AnyOfTags: [TabFutures]),
        new ListedFundBrowseSubTab(TabStockConnect, ListedFundBrowseCategoryCopyPresenter.StockConnectMivarel,
            AnyOfTags: [TabStockConnect]),
        new ListedFundBrowseSubTab(TabCrossMarket, ListedFundBrowseCategoryCopyPresenter.CrossMarketMivarel,
            AnyOfTags: [TabCrossMarket]),
        new ListedFundBrowseSubTab(TabCommodityLof, ListedFundBrowseCategoryCopyPresenter.CommodityLof,
            AnyOfTags: [TabCommodityLof]),
        new ListedFundBrowseSubTab(TabPreciousMetal, ListedFundBrowseCategoryCopyPresenter.PreciousMetalTheme,
            AnyOfTags: [TabPreciousMetal]),
        new ListedFundBrowseSubTab(TabRealtimeRedeem, ListedFundBrowseCategoryCopyPresenter.RealtimeRedeemMoney,
            AnyOfTags: [TabRealtimeRedeem]),
        new ListedFundBrowseSubTab(TabCrossBorder, ListedFundBrowseCategoryCopyPresenter.CrossBorderMivarelQdii,
            AnyOfTags: ["qdii_cross_border"]),
        new ListedFundBrowseSubTab(TabReits, "REITs", AnyOfTags: [TabReits])
    ];

    /// <summary>
    /// Returns the same GroupTabs instance, not a separate list.
    /// </summary>
    public static IReadOnlyList<ListedFundBrowseCategoryTab> DefaultTabs => GroupTabs;

    public static IReadOnlyList<ListedFundBrowseSubTab> GetSubTabs(string groupKey)
    {
        // The group key is normalized first, so null, blank, unknown or sub-tab keys all fall to
        // "all" and give an empty list.
        return NormalizeGroupKey(groupKey) switch
        {
            GroupProduct => ProductSubs,
            GroupShare => ShareSubs,
            GroupTheme => ThemeSubs,
            _ => []
        };
    }

    public static string NormalizeGroupKey(string key)
    {
        // Null becomes empty, then the value is trimmed and lowercased; for example " Theme "
        // becomes "theme", while a sub-tab key such as "lof" is not a group and returns "all".
        var normalized = (key ?? string.Empty).Trim().ToLowerInvariant();
        if (string.IsNullOrEmpty(normalized))
            return GroupAll;

        foreach (var tab in GroupTabs)
            if (string.Equals(tab.Key, normalized, StringComparison.Ordinal))
                return tab.Key;

        return GroupAll;
    }

    /// <summary>校验：接受主分类、子 Tab 或 <c>all</c>。</summary>
    public static string NormalizeKey(string key)
    {
        // Group keys are checked before sub-tab keys. For example "LOF" gives "lof", while
        // "commodity" or any unknown value gives "all".
        var normalized = (key ?? string.Empty).Trim().ToLowerInvariant();
        if (string.IsNullOrEmpty(normalized))
            return TabAll;

        foreach (var tab in GroupTabs)
            if (string.Equals(tab.Key, normalized, StringComparison.Ordinal))
                return tab.Key;

        foreach (var sub in AllSubs())
            if (string.Equals(sub.Key, normalized, StringComparison.Ordinal))
                return sub.Key;

        return TabAll;
    }

    public static string NormalizeSubKey(string groupKey, string subKey)
    {
        // GetSubTabs normalizes the raw group key itself, so callers need not do it first.
        var subs = GetSubTabs(groupKey);
        if (subs.Count == 0)
            return string.Empty;

        var normalized = (subKey ?? string.Empty).Trim().ToLowerInvariant();
        foreach (var sub in subs)
            if (string.Equals(sub.Key, normalized, StringComparison.Ordinal))
                return sub.Key;

        // An unknown sub key, or one from another group, falls back to the group's first sub-tab;
        // for example ("theme", "xyz") gives "bond" and ("share", "lof") gives
        // "priority_share_class_mivarel".
        return subs[0].Key;
    }

    public static string DefaultSubKey(string groupKey)
    {
        var subs = GetSubTabs(groupKey);
        // Gives the same result as NormalizeSubKey when no sub key matches: the first sub-tab, or
        // empty for the all group.
        return subs.Count > 0 ? subs[0].Key : string.Empty;
    }

    public static string ResolvePrimaryCategory(IEnumerable<string>? tags)
    {
        // The set ignores case, so " LOF " counts as lof once trimmed; null and blank tags are
        // dropped, and duplicates collapse.
        var normalized = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (tags is not null)
            foreach (var tag in tags)
            {
                var value = (tag ?? string.Empty).Trim();
                if (!string.IsNullOrEmpty(value))
                    normalized.Add(value);
            }

        // Order sets precedence when a row carries several tags: reits beats money, money beats
        // bond, and so on. For example, tags {gold_mivarel, lof} resolve to commodity, not lof,
        // because the commodity check runs first.
        if (normalized.Contains(TabReits))
            return TabReits;

        if (normalized.Contains("money_mivarel"))
            return TabMoney;

        if (normalized.Contains("bond_mivarel_sh") || normalized.Contains("bond_mivarel_sz"))
            return TabBond;

        if (normalized.Contains(TabGold) || normalized.Contains(TabFutures) || normalized.Contains(TabCommodityLof) ||
            normalized.Contains(TabPreciousMetal))
            return TabCommodity;

        if (normalized.Contains("qdii_cross_border"))
            return TabCrossBorder;

        if (normalized.Contains(TabLof))
            return TabLof;

        // With null or empty tags, or only unrecognized ones, the result is mivarel.
        return TabMivarel;
    }

    public static IReadOnlyList<ListedFundBrowseRow> FilterAndResequence(
        IReadOnlyList<ListedFundBrowseRow> rows,
        string categoryKey)
    {
        var normalized = NormalizeKey(categoryKey);
        // The second condition holds only when normalized is a group key, because
        // NormalizeGroupKey sends every non-group value to "all". A group key then selects that
        // group's default sub-tab; for example "theme" filters to bond.
        if (normalized == TabAll ||
            string.Equals(NormalizeGroupKey(normalized), normalized, StringComparison.Ordinal))
        {
            var group = NormalizeGroupKey(normalized);
            if (group == GroupAll)
                return FilterByGroupAndSub(rows, GroupAll, string.Empty);
            return FilterByGroupAndSub(rows, group, DefaultSubKey(group));
        }

        // Here normalized can only be a sub-tab key, because NormalizeKey returns nothing but
        // group keys, sub keys or "all". So FindGroupForSub finds its owning group; for example
        // "gold_mivarel" gives theme.
        var parentGroup = FindGroupForSub(normalized);
        return FilterByGroupAndSub(rows, parentGroup, normalized);
    }

    public static IReadOnlyList<ListedFundBrowseRow> FilterByGroupAndSub(
        IReadOnlyList<ListedFundBrowseRow> rows,
        string groupKey,
        string subKey)
    {
        // Null or empty input gives a new empty list rather than null.
        if (rows is null || rows.Count == 0)
            return [];

        var normalizedGroup = NormalizeGroupKey(groupKey);
        // The all group does no filtering: money rows move to the end and the whole list is
        // renumbered.
        if (normalizedGroup == GroupAll)
            return Resequence(DeprioritizeMoneyEtfs(rows));

        // NormalizeSubKey always returns a key from this group's list, so a blank or wrong sub key
        // still filters by the group's first sub-tab.
        var normalizedSub = NormalizeSubKey(normalizedGroup, subKey);
        var subDef = FindSub(normalizedGroup, normalizedSub);
        if (subDef is null)
            return Resequence(rows);

        // Filtering keeps the input order; only the Seq numbers change afterwards.
        var filtered = new List<ListedFundBrowseRow>();
        foreach (var row in rows)
            if (MatchesSub(row, subDef.Value))
                filtered.Add(row);

        return Resequence(filtered);
    }

    /// <summary>
    /// Maps a raw category onto the legacy set mivarel, lof, bond, money, commodity, cross_border,
    /// reits. Empty, "all" and any unknown value become mivarel.
    /// </summary>
    public static string NormalizeCategory(string? category)
    {
        // For example " Bond " gives "bond", and "ALL" gives "mivarel".
        var normalized = (category ?? string.Empty).Trim().ToLowerInvariant();
        if (string.IsNullOrEmpty(normalized) || string.Equals(normalized, TabAll, StringComparison.Ordinal))
            return TabMivarel;

        // Sub-tab keys such as gold_mivarel are not legacy categories here, so they normalize to mivarel.
        string[] allowed = [TabMivarel, TabLof, TabBond, TabMoney, TabCommodity, TabCrossBorder, TabReits];
        foreach (var key in allowed)
            if (string.Equals(key, normalized, StringComparison.Ordinal))
                return key;

        return TabMivarel;
    }

    private static IEnumerable<ListedFundBrowseSubTab> AllSubs()
    {
        // The three lists are walked lazily, in product, share, theme order, on each NormalizeKey
        // call.
        foreach (var sub in ProductSubs)
            yield return sub;
        foreach (var sub in ShareSubs)
            yield return sub;
        foreach (var sub in ThemeSubs)
            yield return sub;
    }

    private static string FindGroupForSub(string subKey)
    {
        foreach (var sub in ProductSubs)
            if (string.Equals(sub.Key, subKey, StringComparison.Ordinal))
                return GroupProduct;
        foreach (var sub in ShareSubs)
            if (string.Equals(sub.Key, subKey, StringComparison.Ordinal))
                return GroupShare;
        foreach (var sub in ThemeSubs)
            if (string.Equals(sub.Key, subKey, StringComparison.Ordinal))
                return GroupTheme;
        // An unknown key gives the all group, which FilterByGroupAndSub treats as unfiltered.
        return GroupAll;
    }

    private static ListedFundBrowseSubTab? FindSub(string groupKey, string subKey)
    {
        // The result is a nullable struct, so "not found" is null rather than a default-valued
        // tab.
        foreach (var sub in GetSubTabs(groupKey))
            if (string.Equals(sub.Key, subKey, StringComparison.Ordinal))
                return sub;
        return null;
    }

    private static bool MatchesSub(ListedFundBrowseRow row, ListedFundBrowseSubTab def)
    {
        // When the sub-tab matches on primary category, tags are ignored: a row with a Category
        // uses its normalized Category, and only a blank Category falls back to deriving it from
        // Tags. An unrecognized Category normalizes to mivarel, so such rows land in the MIVAREL sub-tab.
        if (!string.IsNullOrEmpty(def.MatchPrimaryCategory))
            return string.Equals(
                string.IsNullOrWhiteSpace(row.Category)
                    ? ResolvePrimaryCategory(row.Tags)
                    : NormalizeCategory(row.Category),
                def.MatchPrimaryCategory,
                StringComparison.Ordinal);

        // A sub-tab with neither a primary category nor tags accepts every row.
        if (def.AnyOfTags is null || def.AnyOfTags.Length == 0)
            return true;

        // Rows without tags fall back to matching by legacy Category. The first check skips the
        // mivarel mapping, so tags such as t0 or tech_mivarel, which map to mivarel, never match an untagged
        // row; otherwise every plain MIVAREL row would appear in those sub-tabs.
        if (row.Tags is null || row.Tags.Count == 0)
        {
            foreach (var want in def.AnyOfTags)
            {
                // For example, a money sub-tab (want money_mivarel) and an untagged row with
                // Category "Money": both sides map to money, which is not mivarel, so the row
                // matches.
                if (string.Equals(NormalizeCategory(row.Category), MapTagToLegacyCategory(want), StringComparison.Ordinal)
                    && !string.Equals(MapTagToLegacyCategory(want), TabMivarel, StringComparison.Ordinal))
                    return true;
                if (string.Equals(want, TabLof, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(NormalizeCategory(row.Category), TabLof, StringComparison.Ordinal))
                    return true;
                if (string.Equals(want, TabReits, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(NormalizeCategory(row.Category), TabReits, StringComparison.Ordinal))
                    return true;
                if ((string.Equals(want, "bond_mivarel_sh", StringComparison.OrdinalIgnoreCase)
                     || string.Equals(want, "bond_mivarel_sz", StringComparison.OrdinalIgnoreCase))
                    && string.Equals(NormalizeCategory(row.Category), TabBond, StringComparison.Ordinal))
                    return true;
                if (string.Equals(want, "money_mivarel", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(NormalizeCategory(row.Category), TabMoney, StringComparison.Ordinal))
                    return true;
                if (string.Equals(want, "qdii_cross_border", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(NormalizeCategory(row.Category), TabCrossBorder, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        // A tagged row is judged by its tags alone, and its Category is ignored. Each tag must
        // equal a wanted tag ignoring case; for example a row tagged GOLD_MIVAREL matches the gold
        // sub-tab.
        foreach (var tag in row.Tags)
        foreach (var want in def.AnyOfTags)
            if (string.Equals(tag, want, StringComparison.OrdinalIgnoreCase))
                return true;

        return false;
    }

    /// <summary>
    /// Unknown tags map to mivarel, which the untagged fallback in MatchesSub treats as no match.
    /// </summary>
    private static string MapTagToLegacyCategory(string tag)
    {
        // Follows ResolvePrimaryCategory's mapping for one tag; the tag must be non-null, which
        // holds for the literal AnyOfTags entries above.
        return tag.ToLowerInvariant() switch
        {
            TabReits => TabReits,
            "money_mivarel" => TabMoney,
            "bond_mivarel_sh" or "bond_mivarel_sz" => TabBond,
            TabFutures or TabGold or TabCommodityLof or TabPreciousMetal => TabCommodity,
            "qdii_cross_border" => TabCrossBorder,
            TabLof => TabLof,
            _ => TabMivarel
        };
    }

    public static IReadOnlyList<ListedFundBrowseRow> DeprioritizeMoneyEtfs(
        IReadOnlyList<ListedFundBrowseRow> rows)
    {
        // With zero or one row there is nothing to reorder, so the same list comes back; null
        // becomes an empty list.
        if (rows is null || rows.Count <= 1)
            return rows ?? [];

        var primary = new List<ListedFundBrowseRow>(rows.Count);
        var deprioritized = new List<ListedFundBrowseRow>();
        // A stable partition: for example [A(money), B, C(money), D] becomes [B, D, A, C], and
        // each part keeps its relative order.
        foreach (var row in rows)
            if (IsMoneyMivarel(row))
                deprioritized.Add(row);
            else
                primary.Add(row);

        // When no row is a money row, the input list instance is returned as it is.
        if (deprioritized.Count == 0)
            return rows;

        primary.AddRange(deprioritized);
        return primary;
    }

    public static bool IsMoneyMivarel(ListedFundBrowseRow row)
    {
        // Category is compared exactly and case-sensitively here, unlike the tag check below,
        // which ignores case; so a Category of "Money" counts only if a money_mivarel tag is
        // present too.
        if (string.Equals(row.Category, TabMoney, StringComparison.Ordinal))
            return true;

        if (row.Tags is null || row.Tags.Count == 0)
            return false;

        foreach (var tag in row.Tags)
            if (string.Equals(tag, "money_mivarel", StringComparison.OrdinalIgnoreCase))
                return true;

        return false;
    }

    public static IReadOnlyList<ListedFundBrowseRow> ResequenceRows(IReadOnlyList<ListedFundBrowseRow> rows)
    {
        // Public entry to the same renumbering used after filtering.
        return Resequence(rows);
    }

    private static IReadOnlyList<ListedFundBrowseRow> Resequence(IReadOnlyList<ListedFundBrowseRow> rows)
    {
        var result = new List<ListedFundBrowseRow>();
        // Numbering starts at 1 and follows list order; for example three rows get 1, 2 and 3. The
        // new list holds whatever WithSeq returns for each row.
        var rank = 0;
        foreach (var row in rows)
        {
            rank++;
            result.Add(row.WithSeq(rank));
        }

        return result;
    }

    public static void ApplyRowSelection(IReadOnlyList<ListedFundBrowseRow> rows, string? selectedCode)
    {
        // Null or empty input does nothing.
        if (rows is null || rows.Count == 0)
            return;

        foreach (var row in rows)
        {
            // A blank selectedCode clears every row's selection. The code match ignores case, and
            // if several rows share the code, each of them is flagged.
            var selected = !string.IsNullOrWhiteSpace(selectedCode)
                           && string.Equals(row.Code, selectedCode, StringComparison.OrdinalIgnoreCase);
            row.ApplySelected(selected);
        }
    }
}

/// <summary>
/// Key is the lowercase identifier matched by the normalizers, and DisplayText is the label shown
/// for the tab.
/// </summary>
public readonly record struct ListedFundBrowseCategoryTab(string Key, string DisplayText);

/// <summary>
/// MatchesSub uses MatchPrimaryCategory when it is non-empty and otherwise AnyOfTags; a sub-tab
/// with neither set matches every row.
/// </summary>
public readonly record struct ListedFundBrowseSubTab(
    string Key,
    string DisplayText,
    string[]? AnyOfTags = null,
    string? MatchPrimaryCategory = null);
