/*
 * Supplies the display text for the board's filter controls and summaries. Each property passes a
 * message key and a Chinese text to UiMessages.Get; the class stores none of the results, so every
 * read performs a new lookup. The three Format methods fill count and list templates using the
 * current culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class LegacyBoardFilterCopyPresenter
{
    /// <summary>
    /// Every key in this class is "BoardFilter" followed by the property's own name, so renaming a
    /// property without renaming its key breaks that pairing.
    /// </summary>
    public static string AllTypes { get { return UiMessages.Get("BoardFilterAllTypes", "全部类型"); } }
    public static string ShowAll { get { return UiMessages.Get("BoardFilterShowAll", "显示全部"); } }
    public static string NoChangeLimit { get { return UiMessages.Get("BoardFilterNoChangeLimit", "不限制涨跌"); } }
    public static string Bond { get { return UiMessages.Get("BoardFilterBond", "债券型"); } }
    public static string Hybrid { get { return UiMessages.Get("BoardFilterHybrid", "混合型"); } }
    public static string Equity { get { return UiMessages.Get("BoardFilterEquity", "股票型"); } }
    public static string Money { get { return UiMessages.Get("BoardFilterMoney", "货币型"); } }
    public static string PrivateFund { get { return UiMessages.Get("BoardFilterPrivateFund", "私募基金"); } }
    public static string AltInvest { get { return UiMessages.Get("BoardFilterAltInvest", "另类投资"); } }
    /// <summary>
    /// This short form has its own key, separate from AltInvest, so the two texts can differ.
    /// </summary>
    public static string AltShort { get { return UiMessages.Get("BoardFilterAltShort", "另类"); } }
    public static string IndexType { get { return UiMessages.Get("BoardFilterIndexType", "指数型"); } }
    public static string Unclassified { get { return UiMessages.Get("BoardFilterUnclassified", "未分类"); } }
    public static string InvestType { get { return UiMessages.Get("BoardFilterInvestType", "投资类型"); } }
    public static string NoInvestTypeLimit { get { return UiMessages.Get("BoardFilterNoInvestTypeLimit", "不限制投资类型"); } }
    public static string Favorite { get { return UiMessages.Get("BoardFilterFavorite", "自选"); } }
    public static string NoCollectiveFavoriteLimit { get { return UiMessages.Get("BoardFilterNoCollectiveFavoriteLimit", "不限制集合理财自选状态"); } }
    public static string NoPrivateFavoriteLimit { get { return UiMessages.Get("BoardFilterNoPrivateFavoriteLimit", "不限制私募自选状态"); } }
    public static string NoFavoriteLimit { get { return UiMessages.Get("BoardFilterNoFavoriteLimit", "不限制自选状态"); } }
    public static string FavoriteOnly { get { return UiMessages.Get("BoardFilterFavoriteOnly", "仅自选"); } }
    public static string DefaultFavoriteOnly { get { return UiMessages.Get("BoardFilterDefaultFavoriteOnly", "只看默认自选"); } }
    public static string NonFavorite { get { return UiMessages.Get("BoardFilterNonFavorite", "非自选"); } }
    public static string ExcludeDefaultFavorite { get { return UiMessages.Get("BoardFilterExcludeDefaultFavorite", "排除默认自选"); } }
    public static string StrategyType { get { return UiMessages.Get("BoardFilterStrategyType", "策略类型"); } }
    public static string NoStrategyLimit { get { return UiMessages.Get("BoardFilterNoStrategyLimit", "不限制策略类型"); } }
    public static string TrackIndex { get { return UiMessages.Get("BoardFilterTrackIndex", "跟踪指数"); } }
    public static string NoTrackIndexLimit { get { return UiMessages.Get("BoardFilterNoTrackIndexLimit", "不限制跟踪指数"); } }
    public static string ThemeBoard { get { return UiMessages.Get("BoardFilterThemeBoard", "主题板块"); } }
    public static string NoThemeLimit { get { return UiMessages.Get("BoardFilterNoThemeLimit", "不限制主题板块"); } }
    public static string CollectiveNoCompany { get { return UiMessages.Get("BoardFilterCollectiveNoCompany", "集合理财暂无公司维"); } }
    public static string PrivateCompanyPending { get { return UiMessages.Get("BoardFilterPrivateCompanyPending", "私募公司待接入"); } }
    public static string PublicCompanyLoading { get { return UiMessages.Get("BoardFilterPublicCompanyLoading", "公募公司加载中"); } }
    public static string AllCompanies { get { return UiMessages.Get("BoardFilterAllCompanies", "全部公司"); } }
    public static string PublicCompany { get { return UiMessages.Get("BoardFilterPublicCompany", "公募公司"); } }
    public static string PrivateCompany { get { return UiMessages.Get("BoardFilterPrivateCompany", "私募公司"); } }
    public static string GainOnly { get { return UiMessages.Get("BoardFilterGainOnly", "仅涨幅"); } }
    public static string LossOnly { get { return UiMessages.Get("BoardFilterLossOnly", "仅跌幅"); } }
    /// <summary>
    /// This text has its own key and does not go through the FormatFilterParts template, so
    /// changing one leaves the other as it was.
    /// </summary>
    public static string FilterAll { get { return UiMessages.Get("BoardFilterFilterAll", "筛选：全部"); } }
    public static string FlexibleAllocType { get { return UiMessages.Get("BoardFilterFlexibleAllocType", "灵活配置型"); } }
    public static string GrowthType { get { return UiMessages.Get("BoardFilterGrowthType", "成长型"); } }
    public static string ValueType { get { return UiMessages.Get("BoardFilterValueType", "价值型"); } }
    public static string FlexibleAlloc { get { return UiMessages.Get("BoardFilterFlexibleAlloc", "灵活配置"); } }
    public static string BalancedType { get { return UiMessages.Get("BoardFilterBalancedType", "平衡型"); } }
    public static string IndexEnhance { get { return UiMessages.Get("BoardFilterIndexEnhance", "指数增强"); } }
    public static string ContractOpenEnded { get { return UiMessages.Get("BoardFilterContractOpenEnded", "契约型开放式"); } }
    public static string BrokerCollective { get { return UiMessages.Get("BoardFilterBrokerCollective", "集合理财"); } }
    public static string MivarelLink { get { return UiMessages.Get("BoardFilterMivarelLink", "ETF联接"); } }

    public static string FormatCompanyCount(int count)
    {
        // The count is formatted with the current culture; with the template shown, a count of 12
        // gives "管理公司 12 只".
        return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("BoardFilterCompanyCount", "管理公司 {0} 只"), count);
    }

    public static string FormatLabelCount(string label, int count)
    {
        // The label fills the first placeholder and the count the second, so ("股票型", 5) gives "股票型
        // 5 只" with the template shown.
        return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("BoardFilterLabelCount", "{0} {1} 只"), label, count);
    }

    public static string FormatFilterParts(IEnumerable<string> parts)
    {
        // Parts are joined with " / ", so ["混合型", "仅自选"] gives "筛选：混合型 / 仅自选"; an empty sequence
        // leaves nothing after the colon, and a null sequence makes string.Join throw
        // ArgumentNullException.
        return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("BoardFilterParts", "筛选：{0}"), string.Join(" / ", parts));
    }
}
