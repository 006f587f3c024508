/*
 * Maps browse-tab keys to market categories and prepares quote rows for the chosen tab.
 * FilterAndResequence is the main path: it normalizes the key and keeps the rows whose resolved
 * category matches. It then moves rows without a positive last price to the bottom and renumbers
 * Seq from 1. Rows whose Seq already fits are reused; only mismatched rows are copied with a new
 * number.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 指数行情「浏览分类」Tab 与列表分类映射；复用 <see cref="IndexMarketCategoryResolver"/> 主分类枚举。
/// </summary>
public static class IndexMarketBrowseCategoryPresenter {
    public const string TabAll = "all";
    public const string TabAShare = "ashare";
    public const string TabHongKong = "hk";
    public const string TabUS = "us";
    public const string TabCommodity = "commodity";
    public const string TabNonUS = "nonus";
    public const string TabCrypto = "crypto";

    /// <summary>
    /// The order here is the display order, and NormalizeKey accepts only the keys listed here.
    /// </summary>
    public static IReadOnlyList<IndexMarketBrowseCategoryTab> DefaultTabs { get; } = new[] {
        new IndexMarketBrowseCategoryTab(TabAll, "全部"),
        new IndexMarketBrowseCategoryTab(TabAShare, "A股"),
        new IndexMarketBrowseCategoryTab(TabHongKong, "港股"),
        new IndexMarketBrowseCategoryTab(TabUS, "美股"),
        new IndexMarketBrowseCategoryTab(TabCommodity, "商品"),
        new IndexMarketBrowseCategoryTab(TabNonUS, "其它外盘"),
        new IndexMarketBrowseCategoryTab(TabCrypto, "加密"),
    };

    public static string NormalizeKey(string key) {
        // Example: " HK " becomes "hk" and matches the Hong Kong tab. A null, blank or unknown key
        // falls back to "all".
        string k = (key ?? string.Empty).Trim().ToLowerInvariant();
        if (string.IsNullOrEmpty(k)) {
            return TabAll;
        }

        foreach (IndexMarketBrowseCategoryTab tab in DefaultTabs) {
            if (string.Equals(tab.Key, k, StringComparison.Ordinal)) {
                return tab.Key;
            }
        }

        return TabAll;
    }

    public static bool TryResolveCategory(string categoryKey, out IndexMarketCategory category) {
        // The out value must be set before the switch; AShare is only a placeholder when false is
        // returned.
        category = IndexMarketCategory.AShare;
        switch (NormalizeKey(categoryKey)) {
            case TabAShare:
                return Assign(IndexMarketCategory.AShare, out category);
            case TabHongKong:
                return Assign(IndexMarketCategory.HongKong, out category);
            case TabUS:
                return Assign(IndexMarketCategory.US, out category);
            case TabCommodity:
                return Assign(IndexMarketCategory.CommoditySpot, out category);
            case TabNonUS:
                return Assign(IndexMarketCategory.NonUS, out category);
            case TabCrypto:
                return Assign(IndexMarketCategory.Crypto, out category);
            // Only "all" reaches here, because NormalizeKey returns nothing but listed keys and
            // each non-all key has a case.
            default:
                return false;
        }
    }

    public static IReadOnlyList<IndexMarketQuoteRow> FilterAndResequence(IReadOnlyList<IndexMarketQuoteRow> rows, string categoryKey) {
        if (rows == null || rows.Count == 0) {
            return Array.Empty<IndexMarketQuoteRow>();
        }

        string key = NormalizeKey(categoryKey);
        // The "all" tab and any key without a category keep every row, but those rows are still
        // reordered and renumbered.
        if (string.Equals(key, TabAll, StringComparison.Ordinal) || !TryResolveCategory(key, out IndexMarketCategory want)) {
            return Resequence(PartitionEmptyQuotesToBottom(rows));
        }

        List<IndexMarketQuoteRow> filtered = new(rows.Count);
        foreach (IndexMarketQuoteRow row in rows) {
            if (ResolveRowCategory(row) == want) {
                filtered.Add(row);
            }
        }

        return Resequence(PartitionEmptyQuotesToBottom(filtered));
    }

    /// <summary>无有效现价（≤0）的行排在有行情的行之后，各自保持原有顺序。</summary>
    internal static IReadOnlyList<IndexMarketQuoteRow> PartitionEmptyQuotesToBottom(IReadOnlyList<IndexMarketQuoteRow> rows) {
        // Example: Last values 5, 0, 3 become 5, 3, 0. A list where every row is empty, or no row
        // is, comes back as the same instance.
        if (rows.Count <= 1) {
            return rows;
        }

        int emptyCount = 0;
        for (int i = 0; i < rows.Count; i++) {
            if (rows[i].Last <= 0) {
                emptyCount++;
            }
        }

        if (emptyCount == 0 || emptyCount == rows.Count) {
            return rows;
        }

        List<IndexMarketQuoteRow> ordered = new(rows.Count);
        for (int i = 0; i < rows.Count; i++) {
            if (rows[i].Last > 0) {
                ordered.Add(rows[i]);
            }
        }

        for (int i = 0; i < rows.Count; i++) {
            if (rows[i].Last <= 0) {
                ordered.Add(rows[i]);
            }
        }

        return ordered;
    }

    /// <summary>与 <see cref="IndexMarketCategoryResolver"/> 一致：优先内置表分类，缺省再解析。</summary>
    public static IndexMarketCategory ResolveRowCategory(IndexMarketQuoteRow row) {
        if (row == null) {
            return IndexMarketCategory.AShare;
        }

        IndexMarketEntry canonical = IndexMarketCatalog.FindByCode(row.Code);
        // A catalog entry wins only when its category is known. Otherwise the code and display
        // name go to the resolver.
        if (canonical != null && canonical.Category != IndexMarketCategory.Unknown) {
            return canonical.Category;
        }

        return IndexMarketCategoryResolver.Resolve(null, row.Code, row.DisplayName, "board");
    }

    private static IReadOnlyList<IndexMarketQuoteRow> Resequence(IReadOnlyList<IndexMarketQuoteRow> rows) {
        // built stays null while each row's Seq already equals its 1-based position, so nothing is
        // allocated and the input list is returned.
        List<IndexMarketQuoteRow> built = null;
        int seq = 0;
        for (int i = 0; i < rows.Count; i++) {
            IndexMarketQuoteRow source = rows[i];
            seq++;
            if (built == null) {
                if (source.Seq == seq) {
                    continue;
                }

                // At the first mismatch, the untouched prefix is copied in and the loop carries
                // on. Example: Seq 1, 2, 5, 4 keeps the first two rows, clones the third with Seq
                // 3, and keeps the fourth as is.
                built = new List<IndexMarketQuoteRow>(rows.Count);
                for (int j = 0; j < i; j++) {
                    built.Add(rows[j]);
                }
            }

            built.Add(source.Seq == seq ? source : CloneWithSeq(source, seq));
        }

        return built ?? rows;
    }

    private static IndexMarketQuoteRow CloneWithSeq(IndexMarketQuoteRow row, int seq) {
        var clone = new IndexMarketQuoteRow(
            row.Code,
            row.DisplayName,
            row.TradeDate,
            row.Last,
            row.PrevClose,
            row.Change,
            row.ChangePercent,
            row.Volume,
            row.Amount,
            row.IsSelected,
            row.Open,
            row.High,
            row.Low,
            seq);
        // Values the constructor does not take are reapplied here. Without these calls the
        // renumbered row would lose its fund count, tooltip and AI readout text.
        clone.ApplyRelatedFundInfo(row.RelatedFundCount, null, row.RelatedFundTooltipText);
        clone.ApplyAiReadoutText(row.AiReadoutRawText);
        return clone;
    }

    /// <summary>
    /// Lets each switch arm set the out value and return true in one expression.
    /// </summary>
    private static bool Assign(IndexMarketCategory value, out IndexMarketCategory category) {
        category = value;
        return true;
    }
}
