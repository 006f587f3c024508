/*
 * Sorts calibration-table rows into business tabs and builds the tab bar. A row's theme string can
 * be filled in from its fund code or fund name, and is then mapped to a theme tab key. A row with
 * a recognised theme goes under tab "501"; otherwise its strategy type id picks the tab.
 * MatchesSelectedTab filters rows by the selected key, comparing theme tabs with the row's theme
 * key and all other tabs with its tab key. MergeTabCounts builds the displayed tab list,
 * preferring tabs from the server and falling back to DefaultTabOrder with counts filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>校准表业务 Tab 键与合并顺序</summary>
public static class GuZhiBoardTabPresenter
{
    /// <summary>
    /// Selecting this key matches every row in MatchesSelectedTab.
    /// </summary>
    public const string TabAll = "all";
    /// <summary>
    /// Tab key for rows with no known theme and no listed strategy id. It is not in
    /// DefaultTabOrder, so such rows appear under TabAll but under no other default tab.
    /// </summary>
    public const string TabAllOnly = "all_only";

    public static string ThemeGroupTitle => GuZhiBoardTabCopyPresenter.ThemeGroupTitle;

    /// <summary>
    /// Raw themes grouped under theme_commodity. Lookup ignores case, and ResolveBoardThemeKey also
    /// lower-cases its input first.
    /// </summary>
    static readonly HashSet<string> CommodityThemes = new(StringComparer.OrdinalIgnoreCase)
    {
        "gold_spot",
        "silver_spot",
        "oil_wti",
        "oil_brent",
        "commodity_copper",
        "commodity_soymeal",
        "commodity_energy_chem",
        "commodity_futures"
    };

    /// <summary>
    /// Maps a fund code straight to a theme. EnrichBoardTheme uses it only when the row has no
    /// theme.
    /// </summary>
    static readonly Dictionary<string, string> CommodityThemeByFundCode = new(StringComparer.OrdinalIgnoreCase)
    {
        ["159985"] = "commodity_soymeal",
        ["159981"] = "commodity_energy_chem",
        ["159980"] = "commodity_copper"
    };

    /// <summary>
    /// Offshore themes grouped under theme_other. Themes starting with us_ and hk_ are matched by
    /// prefix instead.
    /// </summary>
    static readonly HashSet<string> OtherThemes = new(StringComparer.OrdinalIgnoreCase)
    {
        "jp_nikkei", "uk_ftse", "de_dax", "fr_cac", "eu_stoxx"
    };

    /// <summary>
    /// A recognised theme wins over the strategy id: theme "us_nasdaq" with strategy 502 yields
    /// ("501", "theme_us"). Only ids 501, 502, 503, 504 and 506 get their own tab. Any other id, or
    /// null, yields TabAllOnly with an empty theme key.
    /// </summary>
    public static GuZhiBoardKeys ResolveBoardKeys(string? theme, int? strategyTypeId)
    {
        var themeKey = ResolveBoardThemeKey(theme);
        if (!string.IsNullOrEmpty(themeKey))
        {
            return new GuZhiBoardKeys("501", themeKey);
        }

        if (strategyTypeId is int strategyId)
        {
            return strategyId switch
            {
                501 => new GuZhiBoardKeys("501", string.Empty),
                502 => new GuZhiBoardKeys("502", string.Empty),
                503 => new GuZhiBoardKeys("503", string.Empty),
                504 => new GuZhiBoardKeys("504", string.Empty),
                506 => new GuZhiBoardKeys("506", string.Empty),
                _ => new GuZhiBoardKeys(TabAllOnly, string.Empty)
            };
        }

        return new GuZhiBoardKeys(TabAllOnly, string.Empty);
    }

    /// <summary>
    /// A non-blank theme is returned trimmed and lower-cased, even when it is not recognised. A
    /// blank theme falls through to the fund-code table, then to checks on the fund name. An empty
    /// result means no theme could be inferred.
    /// </summary>
    public static string EnrichBoardTheme(string? theme, string? fundCode, string? fundName)
    {
        var normalized = (theme ?? string.Empty).Trim().ToLowerInvariant();
        if (!string.IsNullOrEmpty(normalized))
        {
            if (CommodityThemes.Contains(normalized))
            {
                return normalized;
            }

            return normalized;
        }

        var code = (fundCode ?? string.Empty).Trim();
        if (CommodityThemeByFundCode.TryGetValue(code, out var mapped) && !string.IsNullOrEmpty(mapped))
        {
            return mapped;
        }

        // Name checks are ordinal substring tests and run in a fixed order: soymeal, energy-chem,
        // copper, then generic futures. A name that passes an earlier check never reaches the
        // later ones.
        var name = fundName ?? string.Empty;
        if (name.Contains(GuZhiBoardTabCopyPresenter.NameSoymeal, StringComparison.Ordinal) ||
            name.Contains(GuZhiBoardTabCopyPresenter.NameFeedSoymeal, StringComparison.Ordinal))
        {
            return "commodity_soymeal";
        }

        if (name.Contains(GuZhiBoardTabCopyPresenter.NameEnergyChem, StringComparison.Ordinal))
        {
            return "commodity_energy_chem";
        }

        if (name.Contains(GuZhiBoardTabCopyPresenter.NameNonferrous, StringComparison.Ordinal) ||
            (name.Contains(GuZhiBoardTabCopyPresenter.NameCopper, StringComparison.Ordinal) && name.Contains(GuZhiBoardTabCopyPresenter.NameFutures, StringComparison.Ordinal)))
        {
            return "commodity_copper";
        }

        // Generic futures needs the futures text plus either "MIVAREL" (any case) or the commodity
        // tab label, or else the commodity-futures text on its own.
        if ((name.Contains(GuZhiBoardTabCopyPresenter.NameFutures, StringComparison.Ordinal) &&
             (name.Contains("MIVAREL", StringComparison.OrdinalIgnoreCase) || name.Contains(GuZhiBoardTabCopyPresenter.TabCommodity, StringComparison.Ordinal))) ||
            name.Contains(GuZhiBoardTabCopyPresenter.NameCommodityFutures, StringComparison.Ordinal))
        {
            return "commodity_futures";
        }

        return string.Empty;
    }

    /// <summary>
    /// Falls back to the raw theme when enrichment returns empty. Enrichment returns any non-blank
    /// theme, so this fallback only ever passes on a null or blank theme.
    /// </summary>
    public static GuZhiBoardKeys ResolveBoardKeys(string? theme, int? strategyTypeId, string? fundCode, string? fundName)
    {
        var enriched = EnrichBoardTheme(theme, fundCode, fundName);
        return ResolveBoardKeys(string.IsNullOrEmpty(enriched) ? theme : enriched, strategyTypeId);
    }

    public static string ResolveBoardThemeKey(string? theme)
    {
        // A null or blank theme becomes empty, matches no set or prefix, and yields an empty key.
        var t = (theme ?? string.Empty).Trim().ToLowerInvariant();
        if (CommodityThemes.Contains(t))
        {
            return "theme_commodity";
        }

        if (t.StartsWith("us_", StringComparison.Ordinal))
        {
            return "theme_us";
        }

        if (t.StartsWith("hk_", StringComparison.Ordinal))
        {
            return "theme_hk";
        }

        if (OtherThemes.Contains(t))
        {
            return "theme_other";
        }

        return string.Empty;
    }

    public static bool IsThemeTabKey(string? tabKey)
        => !string.IsNullOrWhiteSpace(tabKey) && tabKey.StartsWith("theme_", StringComparison.Ordinal);

    /// <summary>
    /// A null or blank selection counts as TabAll. The selected key is trimmed, but row keys are
    /// compared ordinally as given, so a difference in case or whitespace means no match.
    /// </summary>
    public static bool MatchesSelectedTab(string? selectedTabKey, string? rowTabKey, string? rowThemeKey)
    {
        var selected = string.IsNullOrWhiteSpace(selectedTabKey) ? TabAll : selectedTabKey.Trim();
        if (string.Equals(selected, TabAll, StringComparison.Ordinal))
        {
            return true;
        }

        if (IsThemeTabKey(selected))
        {
            return string.Equals(selected, rowThemeKey ?? string.Empty, StringComparison.Ordinal);
        }

        return string.Equals(selected, rowTabKey, StringComparison.Ordinal);
    }

    /// <summary>
    /// Fallback tab order and the source of the canonical tab labels. The last four entries are
    /// theme groups with a count of 0.
    /// </summary>
    public static readonly IReadOnlyList<GuZhiBoardTabDefinition> DefaultTabOrder =
    [
        new(TabAll, GuZhiBoardTabCopyPresenter.TabAll),
        new("502", GuZhiBoardTabCopyPresenter.TabEquityActive),
        new("501", GuZhiBoardTabCopyPresenter.TabEquityPassive),
        new("504", GuZhiBoardTabCopyPresenter.TabBondEnhanced),
        new("503", GuZhiBoardTabCopyPresenter.TabBondPassive),
        new("506", GuZhiBoardTabCopyPresenter.TabFundBasket),
        new("theme_commodity", GuZhiBoardTabCopyPresenter.TabCommodity, 0, true),
        new("theme_hk", GuZhiBoardTabCopyPresenter.TabHk, 0, true),
        new("theme_us", GuZhiBoardTabCopyPresenter.TabUs, 0, true),
        new("theme_other", GuZhiBoardTabCopyPresenter.TabOtherOffshore, 0, true)
    ];

    public static IReadOnlyList<GuZhiBoardTabDefinition> MergeTabCounts(
        IReadOnlyDictionary<string, int>? counts,
        IReadOnlyList<GuZhiBoardTabDefinition>? serverTabs)
    {
        // Server tabs keep their order, keys and counts. A label is replaced by the local one when
        // the key is known, and the theme-group flag is recomputed from the key prefix. On this
        // path the counts dictionary is not used.
        if (serverTabs is not null && serverTabs.Count > 0)
        {
            var labelByKey = DefaultTabOrder.ToDictionary(t => t.Key, t => t.Label, StringComparer.Ordinal);
            return serverTabs.Select(tab => new GuZhiBoardTabDefinition(
                tab.Key,
                labelByKey.TryGetValue(tab.Key, out var label) ? label : tab.Label,
                tab.Count,
                IsThemeTabKey(tab.Key))).ToList();
        }

        // Without server tabs, each default tab takes its count from counts, or 0 when the key is
        // missing or counts is null.
        counts ??= new Dictionary<string, int>(StringComparer.Ordinal);
        var built = new List<GuZhiBoardTabDefinition>(DefaultTabOrder.Count);
        foreach (var tab in DefaultTabOrder)
        {
            counts.TryGetValue(tab.Key, out var n);
            built.Add(tab with { Count = n });
        }

        return built;
    }

    /// <summary>
    /// Only tab "501" and the four theme tabs have tooltips. Any other key, including null, returns
    /// null.
    /// </summary>
    public static string? ResolveToolTip(string? tabKey)
        => tabKey switch
        {
            "501" => GuZhiBoardTabCopyPresenter.TipPassiveWithOffshore,
            "theme_commodity" => GuZhiBoardTabCopyPresenter.TipCommodity,
            "theme_hk" => GuZhiBoardTabCopyPresenter.TipHk,
            "theme_us" => GuZhiBoardTabCopyPresenter.TipUs,
            "theme_other" => GuZhiBoardTabCopyPresenter.TipOtherOffshore,
            _ => null
        };
}
