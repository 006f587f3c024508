/*
 * Builds a case-insensitive set of the page's fund codes and skips blank ones, so codes differing
 * only in case count once. A null page throws.
 */
namespace Mivarel.Presentation;

/// <summary>从自选页展示模型中取出非空基金代码集合（忽略大小写）。</summary>
public static class FavoriteBoardCodeSetPresenter
{
    public static HashSet<string> FromPage(FavoriteFundsPageState page)
    {
        ArgumentNullException.ThrowIfNull(page);

        return page.Funds
            .Select(record => record.FundCode)
            .Where(code => !string.IsNullOrWhiteSpace(code))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }
}
