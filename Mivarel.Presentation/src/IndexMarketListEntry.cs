/*
 * Represents one row of the index list as either a category header or a quote row. The two are
 * told apart only by whether QuoteRow is null.
 */
using Mivarel.Domain;

namespace Mivarel.Presentation;

/// <summary>
/// 左侧指数列表条目：分类标题行或行情行。
/// </summary>
public sealed class IndexMarketListEntry
{
    public IndexMarketListEntry(IndexMarketQuoteRow quoteRow)
    {
        QuoteRow = quoteRow ?? throw new ArgumentNullException(nameof(quoteRow));
        var meta = IndexMarketCatalog.FindByCode(quoteRow.Code);
        // A code that isn't found in the catalog is filed under AShare.
        Category = meta?.Category ?? IndexMarketCategory.AShare;
    }

    public IndexMarketListEntry(string categoryTitle, IndexMarketCategory category)
    {
        CategoryTitle = categoryTitle ?? throw new ArgumentNullException(nameof(categoryTitle));
        Category = category;
    }

    public bool IsCategoryHeader => QuoteRow is null;

    public bool IsQuoteRow => QuoteRow is not null;

    public string? CategoryTitle { get; }

    public IndexMarketCategory Category { get; }

    public IndexMarketQuoteRow? QuoteRow { get; }
}
