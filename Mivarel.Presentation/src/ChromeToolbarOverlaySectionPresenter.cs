/*
 * Connects the chrome's panels and toolbar tags to their display labels and route names.
 * ResolveTypeName maps a panel type's simple name to the section label from
 * ChromeToolbarTagCopyPresenter. That class reads each label through UiMessages with a Chinese
 * fallback. ChromeToolbarTagRoutePresenter then matches toolbar tag text to "L1.*" route
 * constants. It splits the tags into a primary group and an action group and uses the action
 * routes to mark which routes count as overlays.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>面板类型名 → 工具栏分区标题。</summary>
public static class ChromeToolbarOverlaySectionPresenter
{
    /// <summary>
    /// Compares against nameof, which yields only the simple type name, so the caller must pass a
    /// name without namespace. Several panel types share one label, such as the four account
    /// panels. Null or any unlisted name falls to null, and Nav, Trend, Guzhi and Portfolio are
    /// never produced here.
    /// </summary>
    public static string? ResolveTypeName(string? typeName) =>
        typeName switch
        {
            nameof(IndexMarketPanel) => ChromeToolbarTagCopyPresenter.Index,
            nameof(ListedFundMarketPanel) => ChromeToolbarTagCopyPresenter.Listed,
            nameof(FundComparePanel) => ChromeToolbarTagCopyPresenter.Compare,
            nameof(ResearchReportPanel) => ChromeToolbarTagCopyPresenter.ResearchReport,
            nameof(FundAnnouncementPanel) => ChromeToolbarTagCopyPresenter.Announcement,
            nameof(PrivatePeHoldersPanel) => ChromeToolbarTagCopyPresenter.Holdings,
            nameof(FundSmartPickPanel) => ChromeToolbarTagCopyPresenter.SmartPick,
            nameof(FundRatingPanel) => ChromeToolbarTagCopyPresenter.Rating,
            nameof(FundManagerPanel) or nameof(FundManagerUidDetailPanel) => ChromeToolbarTagCopyPresenter.Manager,
            nameof(FundCompanyPanel) or nameof(FundCompanyDetailPanel) => ChromeToolbarTagCopyPresenter.Company,
            nameof(FundSeasonReportPanel) => ChromeToolbarTagCopyPresenter.SeasonReport,
            nameof(TimerBuyComparePanel) => ChromeToolbarTagCopyPresenter.TimerBuy,
            nameof(AccountAssetsPanel) or nameof(AccountReportPanel) or nameof(AccountCenterPanel)
                or nameof(AccountOverviewPanel) =>
                ChromeToolbarTagCopyPresenter.Account,
            _ => null,
        };
}

/// <summary>顶部 Nav 标签文案。</summary>
public static class ChromeToolbarTagCopyPresenter
{
    /// <summary>
    /// Each label is fetched anew on every read, so a changed message table is picked up without
    /// restarting.
    /// </summary>
    public static string Nav => UiMessages.Get("TbTagNav", "净值");
    public static string Listed => UiMessages.Get("TbTagListed", "场内");
    public static string Index => UiMessages.Get("TbTagIndex", "指数");
    public static string Trend => UiMessages.Get("TbTagTrend", "趋势");
    public static string Account => UiMessages.Get("TbTagAccount", "账户");
    public static string Guzhi => UiMessages.Get("TbTagGuzhi", "估值");
    public static string Rating => UiMessages.Get("TbTagRating", "评级");
    public static string Manager => UiMessages.Get("TbTagManager", "经理");
    public static string Company => UiMessages.Get("TbTagCompany", "公司");
    public static string Compare => UiMessages.Get("TbTagCompare", "比较");
    public static string ResearchReport => UiMessages.Get("TbTagResearchReport", "研报");
    public static string Announcement => UiMessages.Get("TbTagAnnouncement", "公告");
    public static string Holdings => UiMessages.Get("TbTagHoldings", "重仓");
    public static string SmartPick => UiMessages.Get("TbTagSmartPick", "智选");
    public static string SeasonReport => UiMessages.Get("TbTagSeasonReport", "季报");
    public static string TimerBuy => UiMessages.Get("TbTagTimerBuy", "定投");
    public static string Portfolio => UiMessages.Get("TbTagPortfolio", "组合");
}

/// <summary>
/// Route names are plain "L1." strings kept as constants, so switch arms and `is` patterns can
/// compare them directly.
/// </summary>
public static class ChromeToolbarTagRoutePresenter
{
    public const string L1Nav = "L1.Nav";
    public const string L1Listed = "L1.Listed";
    public const string L1Index = "L1.Index";
    public const string L1Trend = "L1.Trend";
    public const string L1Account = "L1.Account";
    public const string L1Guzhi = "L1.Guzhi";
    public const string L1Rating = "L1.Rating";
    public const string L1Manager = "L1.Manager";
    public const string L1Company = "L1.Company";
    public const string L1Compare = "L1.Compare";
    public const string L1ResearchReport = "L1.ResearchReport";
    public const string L1FundAnnouncement = "L1.FundAnnouncement";
    public const string L1SeasonReport = "L1.SeasonReport";
    public const string L1SmartPick = "L1.SmartPick";
    public const string L1Portfolio = "L1.Portfolio";
    public const string L1TimerBuy = "L1.TimerBuy";
    public const string L1PrivatePeHolders = "L1.PrivatePeHolders";

    /// <summary>
    /// Matches tag text exactly and ordinally against literal Chinese labels that equal the
    /// fallback texts of ChromeToolbarTagCopyPresenter. Any other text, including a label localized
    /// differently through UiMessages, yields null.
    /// </summary>
    public static string? ForPrimaryToolbarTag(string tag) =>
        tag switch
        {
            "净值" => L1Nav,
            "场内" => L1Listed,
            "指数" => L1Index,
            "趋势" => L1Trend,
            "账户" => L1Account,
            "估值" => L1Guzhi,
            _ => null,
        };

    /// <summary>
    /// The action group is disjoint from the primary group, so a tag maps through at most one of
    /// the two methods. "公告" maps to L1FundAnnouncement and "重仓" to L1PrivatePeHolders, whose names
    /// differ from their label properties.
    /// </summary>
    public static string? ForActionToolbarTag(string tag) =>
        tag switch
        {
            "评级" => L1Rating,
            "经理" => L1Manager,
            "公司" => L1Company,
            "比较" => L1Compare,
            "研报" => L1ResearchReport,
            "公告" => L1FundAnnouncement,
            "季报" => L1SeasonReport,
            "智选" => L1SmartPick,
            "组合" => L1Portfolio,
            "定投" => L1TimerBuy,
            "重仓" => L1PrivatePeHolders,
            _ => null,
        };

    /// <summary>
    /// True when either lookup knows the tag: "净值" is true through the primary group, and an
    /// unknown tag such as "x" is false through both.
    /// </summary>
    public static bool IsInstantToolbarTag(string tag) =>
        ForPrimaryToolbarTag(tag) != null || ForActionToolbarTag(tag) != null;

    /// <summary>
    /// Lists exactly the eleven routes returned by ForActionToolbarTag, so a primary route such as
    /// L1Nav is not an overlay route.
    /// </summary>
    public static bool IsActionOverlayRoute(string route) =>
        route is L1Rating or L1Manager or L1Company or L1Compare or L1ResearchReport or L1FundAnnouncement
            or L1SeasonReport or L1SmartPick or L1Portfolio or L1TimerBuy or L1PrivatePeHolders;
}
