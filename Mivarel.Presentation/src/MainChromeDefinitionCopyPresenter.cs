/*
 * Supplies the display strings for the main window's chrome. Each static property forwards a fixed
 * message key and a default text to UiMessages.Get and returns what that call yields, so callers
 * read a property wherever they build a caption. The properties share no state and need no call
 * order. They fall into three groups: toolbar captions, menu captions with access-key and shortcut
 * markers, and plain labels that repeat menu wording without markers under keys of their own.
 */
namespace Mivarel.Presentation;

using Mivarel.Application.Ui;


/// <summary>
/// Captions for the main window's menus and toolbar. Each property looks up a message key and
/// passes a Chinese default text as the second argument. Toolbar keys follow "ChromeDef" + property
/// name; the menu and plain labels keep their original numbered keys ("ChromeDefLabel001" to
/// "ChromeDefLabel086"), so existing translations still apply. Renaming a property without renaming
/// its key keeps the old key. Expression-bodied properties call UiMessages.Get on every read;
/// nothing is cached here.
/// </summary>
public static class MainChromeDefinitionCopyPresenter
{
    /// <summary>
    /// Toolbar captions carry no "(&amp;X)" access markers and no tab-separated shortcut text, so
    /// they stay short. ToolbarHeavy belongs to this group by its key even though it sits further
    /// down, between the menu captions and the plain labels.
    /// </summary>
    public static string ToolbarNav => UiMessages.Get("ChromeDefToolbarNav", "净值");
    public static string ToolbarListed => UiMessages.Get("ChromeDefToolbarListed", "场内");
    public static string ToolbarBroker => UiMessages.Get("ChromeDefToolbarBroker", "券商");
    public static string ToolbarIndex => UiMessages.Get("ChromeDefToolbarIndex", "指数");
    public static string ToolbarTrend => UiMessages.Get("ChromeDefToolbarTrend", "趋势");
    public static string ToolbarFavorite => UiMessages.Get("ChromeDefToolbarFavorite", "自选");
    public static string ToolbarNews => UiMessages.Get("ChromeDefToolbarNews", "资讯");
    public static string ToolbarResearch => UiMessages.Get("ChromeDefToolbarResearch", "研究");
    public static string ToolbarAccount => UiMessages.Get("ChromeDefToolbarAccount", "账户");
    public static string ToolbarValuation => UiMessages.Get("ChromeDefToolbarValuation", "估值");
    public static string ToolbarSeason => UiMessages.Get("ChromeDefToolbarSeason", "季报");
    public static string ToolbarRating => UiMessages.Get("ChromeDefToolbarRating", "评级");
    public static string ToolbarManager => UiMessages.Get("ChromeDefToolbarManager", "经理");
    public static string ToolbarCompany => UiMessages.Get("ChromeDefToolbarCompany", "公司");
    public static string ToolbarSmartPick => UiMessages.Get("ChromeDefToolbarSmartPick", "智选");
    public static string ToolbarPortfolio => UiMessages.Get("ChromeDefToolbarPortfolio", "组合");
    public static string ToolbarSip => UiMessages.Get("ChromeDefToolbarSip", "定投");
    public static string ToolbarCompare => UiMessages.Get("ChromeDefToolbarCompare", "比较");
    public static string ToolbarReport => UiMessages.Get("ChromeDefToolbarReport", "研报");
    public static string ToolbarAnnouncement => UiMessages.Get("ChromeDefToolbarAnnouncement", "公告");
    public static string ToolbarSettings => UiMessages.Get("ChromeDefToolbarSettings", "设置");
    public static string ToolbarHelp => UiMessages.Get("ChromeDefToolbarHelp", "帮助");
    public static string ToolbarCommunity => UiMessages.Get("ChromeDefToolbarCommunity", "社区");
    /// <summary>
    /// Menu captions embed "(&amp;M)"-style access markers, and some add a tab followed by a
    /// function-key name, as MenuFundNav does with F3. A translation stored under these keys must
    /// carry its own markers, because nothing in this class adds them.
    /// </summary>
    public static string MenuMarket => UiMessages.Get("ChromeDefLabel001", "市场行情(&M)");
    public static string MenuFundNav => UiMessages.Get("ChromeDefLabel002", "基金净值(&J)\tF3");
    /// <summary>
    /// The access letter G also appears on MenuFundAnnouncements and MenuFundCompanyAnalysis, and M
    /// appears on MenuMarket, MenuFundManagerAnalysis and MenuModifyRegistration. When changing a
    /// letter, check which of these captions are shown in the same menu.
    /// </summary>
    public static string MenuRealtimeValuation => UiMessages.Get("ChromeDefLabel003", "实时估值(&G)");
    public static string MenuListedFunds => UiMessages.Get("ChromeDefLabel004", "场内基金(&C)");
    public static string MenuIndex => UiMessages.Get("ChromeDefLabel005", "指数(&N)");
    public static string MenuCollectiveNav => UiMessages.Get("ChromeDefLabel006", "集合理财净值(&L)");
    public static string MenuPrivateNav => UiMessages.Get("ChromeDefLabel007", "私募基金净值(&V)");
    /// <summary>
    /// MenuHistoryNav and the history captions after MenuMoneyNav have no access marker, unlike the
    /// neighbouring captions in this run.
    /// </summary>
    public static string MenuHistoryNav => UiMessages.Get("ChromeDefLabel008", "历史净值");
    public static string MenuMoneyNav => UiMessages.Get("ChromeDefLabel009", "货币净值(&H)");
    public static string MenuMoneyHistoryNav => UiMessages.Get("ChromeDefLabel010", "货币历史净值");
    public static string MenuCollectiveHistoryNav => UiMessages.Get("ChromeDefLabel011", "集合理财历史净值");
    public static string MenuPrivateHistoryNav => UiMessages.Get("ChromeDefLabel012", "私募基金历史净值");
    /// <summary>
    /// F8 here, F10 on MenuSingleFundAnalysis and F12 on MenuMyAccount are only text inside the
    /// caption. This class returns the string and binds no key.
    /// </summary>
    public static string MenuDataExport => UiMessages.Get("ChromeDefLabel013", "数据导出(&E)\tF8");
    public static string MenuImportLocalNavPackages => UiMessages.Get("ChromeDefLabel014", "导入本地净值包");
    public static string MenuResyncIndexDataPackages => UiMessages.Get("ChromeDefLabel015", "重新同步指数数据包");
    public static string MenuRepairCurrentIndexData => UiMessages.Get("ChromeDefLabel016", "修复当前指数数据");
    public static string MenuLocalHistoryDirectoryMonitor => UiMessages.Get("ChromeDefLabel017", "本地历史目录监控");
    public static string MenuDataLinkMonitor => UiMessages.Get("ChromeDefLabel018", "数据链路监控");
    public static string MenuNewsCenter => UiMessages.Get("ChromeDefLabel019", "资讯中心(&Z)");
    public static string MenuFundAnnouncements => UiMessages.Get("ChromeDefLabel020", "基金公告(&G)");
    public static string MenuResearchReports => UiMessages.Get("ChromeDefLabel021", "投研报告(&T)");
    public static string MenuFundAnalysis => UiMessages.Get("ChromeDefLabel022", "基金分析(&X)");
    public static string MenuSeasonReportAnalysis => UiMessages.Get("ChromeDefLabel023", "季报分析(&Q)");
    public static string MenuFundRating => UiMessages.Get("ChromeDefLabel024", "基金评级(&P)");
    public static string MenuFundManagerAnalysis => UiMessages.Get("ChromeDefLabel025", "基金经理分析(&M)");
    public static string MenuFundCompanyAnalysis => UiMessages.Get("ChromeDefLabel026", "基金公司分析(&G)");
    public static string MenuSingleFundAnalysis => UiMessages.Get("ChromeDefLabel027", "个基分析(&A)\tF10");
    public static string MenuSingleFundFundAnalysis => UiMessages.Get("ChromeDefLabel028", "个基基金分析");
    public static string MenuSingleFundManagerAnalysis => UiMessages.Get("ChromeDefLabel029", "个基基金经理分析");
    public static string MenuSingleFundCompanyAnalysis => UiMessages.Get("ChromeDefLabel030", "个基基金公司分析");
    public static string MenuMyFunds => UiMessages.Get("ChromeDefLabel031", "我的基金(&H)");
    public static string MenuMyAccount => UiMessages.Get("ChromeDefLabel032", "我的账户(&U)\tF12");
    public static string MenuFundTools => UiMessages.Get("ChromeDefLabel033", "基金工具(&W)");
    public static string MenuFundCompare => UiMessages.Get("ChromeDefLabel034", "基金比较(&B)");
    public static string MenuSmartPick => UiMessages.Get("ChromeDefLabel035", "智能选基(&I)");
    public static string MenuSipCalculator => UiMessages.Get("ChromeDefLabel036", "定投计算器(&D)");
    public static string MenuPurchaseSubscribeCalculator => UiMessages.Get("ChromeDefLabel037", "申认购计算器(&P)");
    public static string MenuRedeemCalculator => UiMessages.Get("ChromeDefLabel038", "赎回计算器(&R)");
    /// <summary>
    /// MenuCalculator shares the letter C with MenuListedFunds. MenuSipCalculator,
    /// MenuPurchaseSubscribeCalculator and MenuRedeemCalculator each have a plain twin further down
    /// that reads a separate key.
    /// </summary>
    public static string MenuCalculator => UiMessages.Get("ChromeDefLabel039", "计算器(&C)");
    /// <summary>
    /// MenuSettings and MenuSettingsItem share a default text and differ only in access key, so
    /// each can sit in a different menu without clashing. Keep them as separate keys.
    /// </summary>
    public static string MenuSettings => UiMessages.Get("ChromeDefLabel040", "设置(&S)");
    public static string MenuSettingsItem => UiMessages.Get("ChromeDefLabel041", "设置(&E)");
    /// <summary>
    /// MenuRelogin and MenuModifyRegistration have plain twins, Relogin and ModifyRegistration,
    /// under their own keys. Updating the text of one leaves the other unchanged.
    /// </summary>
    public static string MenuRelogin => UiMessages.Get("ChromeDefLabel042", "重新登录(&R)");
    public static string MenuModifyRegistration => UiMessages.Get("ChromeDefLabel043", "修改注册信息(&M)");
    public static string ToolbarHeavy => UiMessages.Get("ChromeDefToolbarHeavy", "重仓");
    /// <summary>
    /// From here on the labels have no markers. Several repeat a menu caption's wording, for
    /// example Settings beside MenuSettings and MenuSettingsItem, yet each one reads its own key,
    /// so a translation has to be entered once per key.
    /// </summary>
    public static string Settings => UiMessages.Get("ChromeDefLabel044", "设置");
    public static string FundRating => UiMessages.Get("ChromeDefLabel045", "基金评级");
    public static string RadarReview => UiMessages.Get("ChromeDefLabel046", "雷达测评");
    public static string FundManagerAnalysis => UiMessages.Get("ChromeDefLabel047", "基金经理分析");
    public static string FundCompare => UiMessages.Get("ChromeDefLabel048", "基金比较");
    public static string ResearchReports => UiMessages.Get("ChromeDefLabel049", "投研报告");
    public static string FundAnnouncements => UiMessages.Get("ChromeDefLabel050", "基金公告");
    /// <summary>
    /// PurchaseSubscribeCalculator names the combined calculator, while the next two properties
    /// name its purchase and subscribe halves. All three keys are independent of one another and of
    /// MenuPurchaseSubscribeCalculator.
    /// </summary>
    public static string PurchaseSubscribeCalculator => UiMessages.Get("ChromeDefLabel051", "申认购计算器");
    public static string PurchaseCalculator => UiMessages.Get("ChromeDefLabel052", "申购计算器");
    public static string SubscribeCalculator => UiMessages.Get("ChromeDefLabel053", "认购计算器");
    public static string RedeemCalculator => UiMessages.Get("ChromeDefLabel054", "赎回计算器");
    public static string Calculator => UiMessages.Get("ChromeDefLabel055", "计算器");
    public static string SipCalculator => UiMessages.Get("ChromeDefLabel056", "定投计算器");
    public static string ListedFunds => UiMessages.Get("ChromeDefLabel057", "场内基金");
    public static string SipCompare => UiMessages.Get("ChromeDefLabel058", "定投比较");
    public static string SeasonReportAnalysis => UiMessages.Get("ChromeDefLabel059", "季报分析");
    public static string SmartPick => UiMessages.Get("ChromeDefLabel060", "智能选基");
    public static string PortfolioRecommendation => UiMessages.Get("ChromeDefLabel061", "组合推荐");
    /// <summary>
    /// HeavyHoldingStocks and PrivateHeavyHoldingStocks are separate keys from ToolbarHeavy, whose
    /// default is the shorter form of the same wording.
    /// </summary>
    public static string HeavyHoldingStocks => UiMessages.Get("ChromeDefLabel062", "重仓股");
    public static string PrivateHeavyHoldingStocks => UiMessages.Get("ChromeDefLabel063", "私募重仓股");
    public static string FundCompanyAnalysis => UiMessages.Get("ChromeDefLabel064", "基金公司分析");
    public static string SingleFundAnalysis => UiMessages.Get("ChromeDefLabel065", "个基分析");
    public static string DataExport => UiMessages.Get("ChromeDefLabel066", "数据导出");
    public static string RealtimeValuation => UiMessages.Get("ChromeDefLabel067", "实时估值");
    public static string MyAccount => UiMessages.Get("ChromeDefLabel068", "我的账户");
    public static string Relogin => UiMessages.Get("ChromeDefLabel069", "重新登录");
    public static string FavoriteFunds => UiMessages.Get("ChromeDefLabel070", "自选基金");
    public static string FavoriteMoneyFunds => UiMessages.Get("ChromeDefLabel071", "自选货币基金");
    /// <summary>
    /// SetFavoriteFunds, AddDefaultFavorite and RemoveDefaultFavorite are three distinct captions.
    /// Add and Remove differ only in their verb, so a translation should keep the pair parallel.
    /// </summary>
    public static string SetFavoriteFunds => UiMessages.Get("ChromeDefLabel072", "设定自选基金");
    public static string AddDefaultFavorite => UiMessages.Get("ChromeDefLabel073", "加入默认自选");
    public static string RemoveDefaultFavorite => UiMessages.Get("ChromeDefLabel074", "移除默认自选");
    /// <summary>
    /// DataRepair and RepairCurrentIndex are worded differently from MenuRepairCurrentIndexData and
    /// read different keys, so changing one does not change the others.
    /// </summary>
    public static string DataRepair => UiMessages.Get("ChromeDefLabel075", "数据修复");
    public static string RepairCurrentIndex => UiMessages.Get("ChromeDefLabel076", "修复当前指数");
    public static string TradingFeatures => UiMessages.Get("ChromeDefLabel077", "交易功能");
    /// <summary>
    /// LocalHistoryDirectory is the short form of MenuLocalHistoryDirectoryMonitor under its own
    /// key.
    /// </summary>
    public static string LocalHistoryDirectory => UiMessages.Get("ChromeDefLabel078", "本地历史目录");
    public static string NavHistoryIndex => UiMessages.Get("ChromeDefLabel079", "净值历史索引");
    /// <summary>
    /// The mixed-language default text is kept as written; a translation of NavHistoryIndex does
    /// not carry over to this key.
    /// </summary>
    public static string NavHistIndex => UiMessages.Get("ChromeDefLabel080", "净值 hist 索引");
    public static string ModifyRegistration => UiMessages.Get("ChromeDefLabel081", "修改注册信息");
    /// <summary>
    /// These two default texts describe an action rather than name a feature. They still pass
    /// through the same lookup and are returned exactly as UiMessages.Get gives them.
    /// </summary>
    public static string PushEmptyOverlay => UiMessages.Get("ChromeDefLabel082", "推空覆盖层");
    public static string StatusBarHintKeepContent => UiMessages.Get("ChromeDefLabel083", "状态栏提示 + 保持原内容");
    /// <summary>
    /// MenuAbout uses the letter A, as MenuSingleFundAnalysis does, while MenuCheckForUpdate
    /// carries no marker.
    /// </summary>
    public static string MenuAbout => UiMessages.Get("ChromeDefLabel084", "关于(&A)");
    public static string MenuCheckForUpdate => UiMessages.Get("ChromeDefLabel085", "检查更新");
    /// <summary>
    /// ChromeDefLabel086 is the highest number in use. A new label should take the next free
    /// number, because reusing an existing key would make it pick up that key's stored
    /// translations.
    /// </summary>
    public static string About => UiMessages.Get("ChromeDefLabel086", "关于");
}
