/*
 * Thirty-nine main-window commands numbered by declaration order. They cover account actions,
 * favorite management, data package and diagnostic tools, about and update, and the market,
 * rating, manager and company panels. The rest are fund tools, calculators, reports and overlays.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 主窗口菜单 / 工具栏命令。
/// </summary>
public enum MainChromeCommandKind
{
    RequestRelogin,
    OpenAccountCenter,
    OpenMoneyFavoriteFunds,
    OpenFavoriteFunds,
    AddCurrentFundToFavorites,
    RemoveCurrentFundFromFavorites,
    ImportLocalNavPackages,
    ResyncLocalDataPackages,
    RepairCurrentIndexData,
    ShowHistManifestDiagnostic,
    ShowLinkMonitor,
    ShowModifyRegistration,
    OpenAbout,
    CheckForUpdate,
    OpenListedFundMarket,
    OpenIndexMarket,
    OpenAppearanceSettings,
    OpenFundRating,
    OpenFundManager,
    OpenFundCompany,
    OpenFundDetailFromMenu,
    ExportFundTrendFromMenu,
    OpenFundCompare,
    OpenFundAnnouncement,
    OpenResearchReport,
    OpenPurchaseCalc,
    OpenRedeemCalc,
    OpenSystemCalculator,
    OpenTimerBuyCalc,
    OpenTimerBuyCompare,
    OpenSeasonReport,
    OpenSmartPick,
    OpenPrivatePeHolders,
    UnsupportedMenuEntry,
    OpenRiskPortfolio,
    OpenMarketTrend,
    ShowMainContentOverlay,
    OpenLegacyBoardSection,
    OpenNavUniverse
}
