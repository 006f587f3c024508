/*
 * Supplies display titles for index categories, used for the table's type column and the section
 * headings. Each IndexMarketCategoryCopyPresenter property calls UiMessages.Get with a message key
 * and Chinese text on every read, so a title is looked up each time rather than stored here.
 * GetTitle maps a category to one of those properties. Any value without its own case, Other
 * included, gets the Other title.
 */
namespace Mivarel.Presentation;

/// <summary>外部指数分类展示名（表格「类型」列与分区标题）。</summary>
public static class IndexMarketCategoryCopyPresenter
{
    public static string AShare => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryAShare", "A股");

    public static string HongKong => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryHongKong", "港股");

    public static string US => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryUS", "美股");

    public static string CommoditySpot => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryCommoditySpot", "商品/现货");

    public static string NonUS => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryNonUS", "其它外盘");

    public static string Crypto => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryCrypto", "加密");

    public static string Other => Mivarel.Application.Ui.UiMessages.Get("IndexMarketCategoryOther", "其它");
}

public static class IndexMarketCategoryLabels
{
    public static string GetTitle(IndexMarketCategory category) => category switch
    {
        IndexMarketCategory.AShare => IndexMarketCategoryCopyPresenter.AShare,
        IndexMarketCategory.HongKong => IndexMarketCategoryCopyPresenter.HongKong,
        IndexMarketCategory.US => IndexMarketCategoryCopyPresenter.US,
        IndexMarketCategory.CommoditySpot => IndexMarketCategoryCopyPresenter.CommoditySpot,
        IndexMarketCategory.NonUS => IndexMarketCategoryCopyPresenter.NonUS,
        IndexMarketCategory.Crypto => IndexMarketCategoryCopyPresenter.Crypto,
        _ => IndexMarketCategoryCopyPresenter.Other,
    };
}
