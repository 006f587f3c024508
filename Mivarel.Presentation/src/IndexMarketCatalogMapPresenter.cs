/*
 * Converts catalog items into panel entries. Items with blank codes are skipped, and so are
 * unavailable ones when requireAvailable is set. Codes are normalised, blank names fall back to
 * the code, and the category comes from IndexMarketCategoryResolver. The section comes from
 * forceSection or the item's group, but it is reset to Default for any non-A-share entry. Null is
 * returned both for empty input and when no item survives filtering.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>将目录条目映射为「外部指数」面板条目（九宫格 / 状态栏共用）。</summary>
public static class IndexMarketCatalogMapPresenter
{
    public static IReadOnlyList<IndexMarketEntry>? MapEntries(
        IReadOnlyList<MarketCatalogItem>? items,
        bool requireAvailable,
        IndexMarketListSection? forceSection = null)
    {
        if (items is null || items.Count == 0)
            return null;

        var entries = new List<IndexMarketEntry>(items.Count);
        foreach (var item in items)
        {
            if (string.IsNullOrWhiteSpace(item.Code))
                continue;
            if (requireAvailable && !item.Available)
                continue;

            var code = IndexMarketCatalog.NormalizeApiCode(item.Code);
            var name = string.IsNullOrWhiteSpace(item.Name) ? code : item.Name.Trim();
            var category = IndexMarketCategoryResolver.Resolve(item.AssetClass, code, name, item.Group);
            var section = forceSection ?? IndexMarketListSectionLabels.ResolveFromCatalogGroup(item.Group);
            if (category != IndexMarketCategory.AShare)
                section = IndexMarketListSection.Default;

            entries.Add(new IndexMarketEntry(code, name, category, item.SortOrder, section));
        }

        return entries.Count > 0 ? entries : null;
    }
}
