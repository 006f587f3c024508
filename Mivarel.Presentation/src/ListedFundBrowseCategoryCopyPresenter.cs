/*
 * Provides the category tab names and premium-rate hint texts for the listed-fund browse list.
 * Every property looks its text up through UiMessages.Get, with a Chinese default, on each read.
 * FormatPremiumDetail fills a looked-up template using invariant culture, with the price to three
 * decimals and the unit NAV to four. So 1.2m and 1.15m with date d show as "最新价 1.200 / 净值
 * 1.1500（d）" under the default template.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>板块软规则浏览列表分类 Tab 与提示文案。</summary>
public static class ListedFundBrowseCategoryCopyPresenter
{
    /// <summary>
    /// Both premium hints are fixed strings with no placeholders, unlike FormatPremiumDetail.
    /// </summary>
    public static string PremiumNeedsPriceAndNav => UiMessages.Get("LfBrowseCatPremiumNeedsPriceAndNav", "溢价率需最新价与本地 navbin 最新净值");

    public static string PremiumSuppressedInSession =>
        UiMessages.Get("LfBrowseCatPremiumSuppressedInSession", "盘中暂不展示溢价（净值日与现价未对齐）");

    /// <summary>
    /// The tab labels from here on share the LfBrowseCat key prefix. Nothing is cached, so a
    /// changed message source shows on the next read of each label.
    /// </summary>
    public static string CrossBorderMivarelQdii => UiMessages.Get("LfBrowseCatCrossBorderMivarelQdii", "跨境ETF和QDII");

    public static string PriorityShareMivarel => UiMessages.Get("LfBrowseCatPriorityShareMivarel", "同类份额优先ETF");

    public static string RealtimeRedeemMoney => UiMessages.Get("LfBrowseCatRealtimeRedeemMoney", "实时申赎货币基金");

    public static string StockConnectMivarel => UiMessages.Get("LfBrowseCatStockConnectMivarel", "沪深股通ETF");

    public static string PreciousMetalTheme => UiMessages.Get("LfBrowseCatPreciousMetalTheme", "贵金属主题基金");

    public static string MarginableMivarel => UiMessages.Get("LfBrowseCatMarginableMivarel", "可融资ETF");

    public static string CrossMarketMivarel => UiMessages.Get("LfBrowseCatCrossMarketMivarel", "跨市场ETF");

    public static string MivarelFund => UiMessages.Get("LfBrowseCatMivarelFund", "ETF基金");

    public static string LofFund => UiMessages.Get("LfBrowseCatLofFund", "LOF基金");

    public static string T0Fund => UiMessages.Get("LfBrowseCatT0Fund", "T+0基金");

    public static string BondMivarel => UiMessages.Get("LfBrowseCatBondMivarel", "债券ETF");

    public static string CommodityLof => UiMessages.Get("LfBrowseCatCommodityLof", "商品LOF");

    public static string IndexAndShare => UiMessages.Get("LfBrowseCatIndexAndShare", "指数与份额");

    public static string FuturesMivarel => UiMessages.Get("LfBrowseCatFuturesMivarel", "期货ETF");

    public static string TechMivarel => UiMessages.Get("LfBrowseCatTechMivarel", "科技ETF");

    public static string MoneyMivarel => UiMessages.Get("LfBrowseCatMoneyMivarel", "货币ETF");

    public static string GoldMivarel => UiMessages.Get("LfBrowseCatGoldMivarel", "黄金ETF");

    public static string ThemeAsset => UiMessages.Get("LfBrowseCatThemeAsset", "主题资产");

    public static string ProductForm => UiMessages.Get("LfBrowseCatProductForm", "产品形态");

    public static string GemStarFund => UiMessages.Get("LfBrowseCatGemStarFund", "双创基金");

    /// <summary>
    /// The catch-all tab label; like the others, it is text only and does no filtering itself.
    /// </summary>
    public static string All => UiMessages.Get("LfBrowseCatAll", "全部");

    /// <summary>溢价率副说明（最新价、净值与净值日期）。</summary>
    public static string FormatPremiumDetail(decimal marketPrice, decimal unitNav, string navDate) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LfBrowseCatFormatPremiumDetail", "最新价 {0:0.000} / 净值 {1:0.0000}（{2}）"),
            marketPrice,
            unitNav,
            navDate);
}
