/*
 * Supplies the text for the tail one-hit actions. Seven properties forward to labels held by other
 * copy presenters, so they return whatever those presenters return. The rest read their own keyed
 * text with a Chinese fallback through UiMessages.Get. The three Format methods use the current
 * culture, unlike the invariant culture in the neighbouring presenters, so their numbers follow
 * the user's locale settings.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Tail one-hit dispatch copy: compare / switch account / smart pick / season / risk / PE / guzhi.</summary>
public static class MainWindowTailOneHitCopyPresenter
{
    public static string Compare => ChromeToolbarTagCopyPresenter.Compare;

    public static string SmartPick => MainChromeDefinitionCopyPresenter.SmartPick;

    public static string SeasonReport => MainChromeDefinitionCopyPresenter.SeasonReportAnalysis;

    public static string RiskPortfolio => MainChromeDefinitionCopyPresenter.PortfolioRecommendation;

    public static string PrivatePeHolders => MainChromeDefinitionCopyPresenter.PrivateHeavyHoldingStocks;

    public static string Guzhi => ChromeToolbarTagCopyPresenter.Guzhi;

    public static string SwitchAccount => AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount;

    public static string NavBinMissingLatestJson =>
        UiMessages.Get(
            "NavBinMissingLatestJson",
            "所选目录不是有效的净值数据包根目录（缺少发布清单）。");

    public static string FundCompareHint =>
        UiMessages.Get(
            "FundCompareHint",
            "基金比较：搜索后加入，至少 2 只后点「开始比较」");

    public static string EscapeClearedRange =>
        UiMessages.Get(
            "EscapeClearedRange",
            "净值走势图：已清除时间区间。");

    /// <summary>
    /// Holds only the lead-in word with no target, so the text is incomplete when shown on its own.
    /// </summary>
    public static string SwitchToLead =>
        UiMessages.Get(
            "SwitchToLead",
            "切换到");

    public static string RelativeEmaTip =>
        UiMessages.Get(
            "RelativeEmaTip",
            "相对 EMA：商品(P0) + 港美欧宽基(P1)，归入权益被动型");

    public static string ListedCatalogNotLoaded =>
        UiMessages.Get("ListedCatalogNotLoaded", "场内码表未加载");

    public static string FormatTimerBuyFundCount(int count)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("TimerBuyFundCount", "共 {0} 只基金"), count);

    public static string FormatCurrentFund(string code, string name)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("CurrentFund", "当前基金：{0} {1}"), code, name);

    /// <summary>
    /// For example, a limit of 5 with 3 rejected gives "最多叠加 5 只，已忽略多余的 3 条".
    /// </summary>
    public static string FormatSelectOverLimit(int selectionLimit, int rejected)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("SelectOverLimit", "最多叠加 {0} 只，已忽略多余的 {1} 条"), selectionLimit, rejected);
}
