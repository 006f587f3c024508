/*
 * Converts index entries to cache rows and back, storing the category and list section as ints.
 * Both directions skip blank codes. Each returns null for null, empty or fully skipped input, so
 * callers can treat null as nothing to cache or apply.
 */
namespace Mivarel.Presentation;

/// <summary>缓存行与 <see cref="IndexMarketEntry"/> 互相转换。</summary>
public static class IndexMarketCatalogCacheRowPresenter
{
    public static List<IndexMarketCatalogCacheRow>? ToRows(IReadOnlyList<IndexMarketEntry>? entries)
    {
        if (entries == null || entries.Count == 0)
        {
            return null;
        }

        var rows = new List<IndexMarketCatalogCacheRow>(entries.Count);
        foreach (var e in entries)
        {
            if (string.IsNullOrWhiteSpace(e.Code))
            {
                continue;
            }

            // A null display name is stored as "".
            rows.Add(new IndexMarketCatalogCacheRow(
                e.Code,
                e.DisplayName ?? string.Empty,
                (int)e.Category,
                e.SortOrder,
                (int)e.ListSection));
        }

        // Returns null rather than an empty list when every entry had a blank code.
        return rows.Count == 0 ? null : rows;
    }

    public static IReadOnlyList<IndexMarketEntry>? ToEntries(IReadOnlyList<IndexMarketCatalogCacheRow>? rows)
    {
        if (rows == null || rows.Count == 0)
        {
            return null;
        }

        var list = new List<IndexMarketEntry>(rows.Count);
        foreach (var r in rows)
        {
            if (string.IsNullOrWhiteSpace(r.C))
            {
                continue;
            }

            // Casting the ints back to enums does not check them, so an unknown stored value
            // becomes an undefined enum value.
            list.Add(new IndexMarketEntry(
                r.C,
                r.N ?? string.Empty,
                (IndexMarketCategory)r.Cat,
                r.So,
                (IndexMarketListSection)r.Sec));
        }

        // Returns null when every row was skipped, matching ToRows.
        return list.Count == 0 ? null : list;
    }
}
