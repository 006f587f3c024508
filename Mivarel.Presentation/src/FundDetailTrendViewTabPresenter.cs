/*
 * Parses context-menu arguments into trend view tabs, decides which panels each tab shows, and
 * picks each tab's title. Menu parsing only recognises the history and valuation tabs, matched
 * ignoring case. Build maps the active tab to visibility flags: the history-NAV and valuation tabs
 * share the history chart, and each analysis or rating tab shows only its own panel. DescribeTab
 * and ResolveInitialTrendViewTab both fall back to the history-NAV view for any other input.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 走势区视图切换的菜单参数解析、可见性与标题。
/// </summary>
public static class FundDetailTrendViewTabPresenter
{
    public const string MenuArgumentHistoryNav = "history-nav";
    public const string MenuArgumentGuZhiTrend = "guzhi-trend";

    /// <summary>
    /// A null or unknown argument still sets tab to HistoryNav but returns false. Callers must
    /// check the return value rather than the out value.
    /// </summary>
    public static bool TryParseMenuArgument(string? argument, out FundDetailTrendViewTab tab)
    {
        if (string.Equals(argument, MenuArgumentHistoryNav, StringComparison.OrdinalIgnoreCase))
        {
            tab = FundDetailTrendViewTab.HistoryNav;
            return true;
        }

        if (string.Equals(argument, MenuArgumentGuZhiTrend, StringComparison.OrdinalIgnoreCase))
        {
            tab = FundDetailTrendViewTab.GuZhiTrend;
            return true;
        }

        tab = FundDetailTrendViewTab.HistoryNav;
        return false;
    }

    /// <summary>
    /// At most one chart or panel flag is true for any tab. The coming-soon banner is always off
    /// here, with empty text.
    /// </summary>
    public static FundDetailTrendViewTabVisual Build(FundDetailTrendViewTab active)
    {
        return new FundDetailTrendViewTabVisual(
            ActiveTab: active,
            ShowHistoryChart: active is FundDetailTrendViewTab.HistoryNav or FundDetailTrendViewTab.GuZhiTrend,
            ShowManagerAnalysisPanel: active == FundDetailTrendViewTab.ManagerAnalysis,
            ShowCompanyAnalysisPanel: active == FundDetailTrendViewTab.CompanyAnalysis,
            ShowFundRatingPanel: active == FundDetailTrendViewTab.FundRating,
            ShowComingSoon: false,
            ComingSoonText: string.Empty);
    }

    public static bool IsTabActive(FundDetailTrendViewTab tab, FundDetailTrendViewTab active)
    {
        return tab == active;
    }

    public static bool IsFundRatingDetailTab(FundDetailTrendViewTab tab)
    {
        return tab == FundDetailTrendViewTab.FundRating;
    }

    /// <summary>
    /// Any tab not listed, HistoryNav included, gets the history-NAV title.
    /// </summary>
    public static string DescribeTab(FundDetailTrendViewTab tab)
    {
        return tab switch
        {
            FundDetailTrendViewTab.GuZhiTrend => FundDetailTrendViewTabCopyPresenter.GuZhiTrend,
            FundDetailTrendViewTab.FundRating => FundDetailTrendViewTabCopyPresenter.FundRating,
            FundDetailTrendViewTab.ManagerAnalysis => FundDetailTrendViewTabCopyPresenter.ManagerAnalysis,
            FundDetailTrendViewTab.CompanyAnalysis => FundDetailTrendViewTabCopyPresenter.CompanyAnalysis,
            _ => FundDetailTrendViewTabCopyPresenter.HistoryNav,
        };
    }

    /// <summary>
    /// 按旧版看板分区解析走势区初始视图：估值分区打开实时估值，其余回落到历史净值。
    /// </summary>
    public static FundDetailTrendViewTab ResolveInitialTrendViewTab(LegacyBoardSection boardSection)
    {
        return boardSection == LegacyBoardSection.Valuation
            ? FundDetailTrendViewTab.GuZhiTrend
            : FundDetailTrendViewTab.HistoryNav;
    }
}
