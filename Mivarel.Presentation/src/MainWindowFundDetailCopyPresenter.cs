/*
 * Supplies the user-facing text for the fund detail view and its NAV trend chart: tab and header
 * labels, dialog buttons and status messages. Each member fetches its text from UiMessages.Get
 * with a key starting MwFundDetail and a Chinese literal as the second argument. All the Format
 * methods except FormatTrendPanned then fill numbered placeholders through string.Format under the
 * invariant culture, so numbers and dates come out the same under any user locale. The class keeps
 * no state, so members can be read in any order.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// v3.0.6 主窗口基金详情 — 用户可读文案与纯格式化。
/// </summary>
public static class MainWindowFundDetailCopyPresenter
{
    /// <summary>
    /// Expression-bodied, so every read calls UiMessages.Get again and nothing is cached here; the
    /// same holds for each property below.
    /// </summary>
    public static string LoadingNeedle => UiMessages.Get("MwFundDetailLoadingNeedle", "加载");
    public static string ClosedDetail => UiMessages.Get("MwFundDetailClosedDetail", "已关闭基金详情页");
    public static string RatingTab => UiMessages.Get("MwFundDetailRatingTab", "基金评级");
    /// <summary>
    /// Its literal is the same three dashes that appear inside RangeStatsTitleEmpty, yet the two
    /// come from separate keys, so changing this one does not change that title.
    /// </summary>
    public static string NullPlaceholder => UiMessages.Get("MwFundDetailNullPlaceholder", "---"); // dotnet-ui-copy-ignore: 功能占位符
    /// <summary>
    /// Bare title with no range; FormatRangeStatsTitle builds the variant that carries start and
    /// end labels.
    /// </summary>
    public static string RangeStatsTitle => UiMessages.Get("MwFundDetailRangeStatsTitle", "区间统计");
    /// <summary>
    /// A fixed string rather than FormatRangeStatsTitle called with NullPlaceholder, so its dash
    /// text stays as written here whatever those two members return.
    /// </summary>
    public static string RangeStatsTitleEmpty => UiMessages.Get("MwFundDetailRangeStatsTitleEmpty", "区间统计(---)");
    public static string Confirm => UiMessages.Get("MwFundDetailConfirm", "确定");
    public static string Cancel => UiMessages.Get("MwFundDetailCancel", "取消");
    public static string StartDateHeader => UiMessages.Get("MwFundDetailStartDateHeader", "起始日期");
    public static string EndDateHeader => UiMessages.Get("MwFundDetailEndDateHeader", "结束日期");
    public static string RangeStatsPickHint => UiMessages.Get("MwFundDetailRangeStatsPickHint", "选择区间统计日期（老版口径）");
    public static string OverlayPickTitle => UiMessages.Get("MwFundDetailOverlayPickTitle", "叠加基金选择");
    public static string YAxisToggleTip => UiMessages.Get("MwFundDetailYAxisToggleTip", "双击切换百分比坐标");
    public static string SavedTrendDisplayPref => UiMessages.Get("MwFundDetailSavedTrendDisplayPref", "已保存走势图显示偏好");
    /// <summary>
    /// NavPriceHeader and NavHeader are separate keys, so a column labeled with one is unaffected
    /// when the other is reworded.
    /// </summary>
    public static string NavPriceHeader => UiMessages.Get("MwFundDetailNavPriceHeader", "净值/价格");
    public static string NavHeader => UiMessages.Get("MwFundDetailNavHeader", "净值");
    /// <summary>
    /// The literal carries a space on each side, so a caller joining two labels with it needs no
    /// extra spacing.
    /// </summary>
    public static string RangeTo => UiMessages.Get("MwFundDetailRangeTo", " 至 "); // dotnet-ui-copy-ignore: 文案常量
    public static string ActionAddOtherFavorite => UiMessages.Get("MwFundDetailActionAddOtherFavorite", "加入其它自选");
    public static string ActionRemoveOtherFavorite => UiMessages.Get("MwFundDetailActionRemoveOtherFavorite", "移除其它自选");
    public static string ActionSetFavorite => UiMessages.Get("MwFundDetailActionSetFavorite", "设置自选基金");
    /// <summary>
    /// Each Trend message writes the chart name prefix into its own literal instead of composing
    /// it, so renaming the chart means editing every one of these keys.
    /// </summary>
    public static string TrendRangeCancelled => UiMessages.Get("MwFundDetailTrendRangeCancelled", "净值走势图：已取消时间区间。");
    public static string TrendRangeCleared => UiMessages.Get("MwFundDetailTrendRangeCleared", "净值走势图：已清除时间区间。");
    public static string TrendNeedDragRange => UiMessages.Get("MwFundDetailTrendNeedDragRange", "净值走势图：请先左键拖动选择时间区间。");
    public static string TrendRightClickHint => UiMessages.Get("MwFundDetailTrendRightClickHint", "净值走势图：可右键执行区间统计、基金叠加和数据导出。");
    public static string TrendNoStatRange => UiMessages.Get("MwFundDetailTrendNoStatRange", "净值走势图：当前无可统计区间");
    public static string TrendNeedRangeForStat => UiMessages.Get("MwFundDetailTrendNeedRangeForStat", "净值走势图：请先左键选择时间区间，再执行区间统计。");
    public static string TrendStatSetupCancelled => UiMessages.Get("MwFundDetailTrendStatSetupCancelled", "净值走势图：已取消区间统计设置");
    public static string TrendStatUpdated => UiMessages.Get("MwFundDetailTrendStatUpdated", "净值走势图：区间统计已更新");
    public static string TrendStatCancelled => UiMessages.Get("MwFundDetailTrendStatCancelled", "净值走势图：已取消区间统计");
    public static string TrendOverlayKeepPercent => UiMessages.Get("MwFundDetailTrendOverlayKeepPercent", "净值走势图：叠加模式下请保持百分比坐标");
    public static string TrendSwitchedPercent => UiMessages.Get("MwFundDetailTrendSwitchedPercent", "净值走势图：已切换百分比坐标");
    public static string TrendSwitchedValue => UiMessages.Get("MwFundDetailTrendSwitchedValue", "净值走势图：已切换值坐标");
    public static string TrendRightPaneHidden => UiMessages.Get("MwFundDetailTrendRightPaneHidden", "净值走势图：已隐藏右边信息栏");
    public static string TrendRightPaneShown => UiMessages.Get("MwFundDetailTrendRightPaneShown", "净值走势图：已显示右边信息栏");
    public static string TrendBottomHidden => UiMessages.Get("MwFundDetailTrendBottomHidden", "净值走势图：已隐藏下边信息栏");
    public static string TrendBottomShown => UiMessages.Get("MwFundDetailTrendBottomShown", "净值走势图：已显示下边信息栏");
    public static string TrendOverlayCancelled => UiMessages.Get("MwFundDetailTrendOverlayCancelled", "净值走势图：已取消基金叠加");
    public static string TrendNoExportData => UiMessages.Get("MwFundDetailTrendNoExportData", "净值走势图：当前无可导出数据");
    /// <summary>
    /// The two index-overlay messages differ: this one asks for login alone, while
    /// TrendIndexOverlayNeedCache accepts either login or a local index daily cache.
    /// </summary>
    public static string TrendIndexOverlayNeedLogin => UiMessages.Get("MwFundDetailTrendIndexOverlayNeedLogin", "净值走势图：叠加指数需要先登录（本机无指数日K缓存）");
    public static string TrendOverlayNeedDetail => UiMessages.Get("MwFundDetailTrendOverlayNeedDetail", "净值走势图：请先打开基金详情再叠加");
    public static string TrendCannotOverlaySelf => UiMessages.Get("MwFundDetailTrendCannotOverlaySelf", "净值走势图：不能叠加当前基金自身");
    public static string TrendOverlayDialogFailed => UiMessages.Get("MwFundDetailTrendOverlayDialogFailed", "净值走势图：叠加对话框打开失败");
    public static string TrendOverlayCleared => UiMessages.Get("MwFundDetailTrendOverlayCleared", "净值走势图：已清空叠加基金");
    public static string TrendIndexOverlayNeedCache => UiMessages.Get("MwFundDetailTrendIndexOverlayNeedCache", "净值走势图：指数叠加需登录或本机指数日K缓存（可先打开指数看板预热）");
    public static string TrendOverlayNoAdjHist => UiMessages.Get("MwFundDetailTrendOverlayNoAdjHist", "净值走势图：叠加基金无可用复权净值历史");
    public static string TrendOverlayMisaligned => UiMessages.Get("MwFundDetailTrendOverlayMisaligned", "净值走势图：叠加已加载但与主图交易日无法对齐");
    /// <summary>
    /// string.Format swaps {0} for fundCode; a null code renders as an empty string, and a template
    /// under this key that used {1} or higher would throw FormatException because only one argument
    /// is passed. The same argument-count rule applies to every Format method here.
    /// </summary>
    public static string FormatManagerAnalysisFailed(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatManagerAnalysisFailed", "基金经理分析：{0} 加载失败"), fundCode); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatManagerAnalysis(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatManagerAnalysis", "基金经理分析：{0}"), fundCode); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatCompanyAnalysisFailed(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatCompanyAnalysisFailed", "基金公司分析：{0} 加载失败"), fundCode); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatCompanyAnalysis(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatCompanyAnalysis", "基金公司分析：{0}"), fundCode); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// mgrUid is an int rendered under the invariant culture with no digit grouping, so 12345
    /// appears as 12345 and -7 with a plain hyphen minus.
    /// </summary>
    public static string FormatManagerLocateByUid(int mgrUid) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatManagerLocateByUid", "经理列表定位：编号 {0}"), mgrUid);
    public static string FormatManagerLocateByName(string name) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatManagerLocateByName", "经理列表定位：{0}"), name); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatLocateManager(string name) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatLocateManager", "定位基金经理：{0}"), name); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatRatingNoDetail(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRatingNoDetail", "基金评级：{0} 暂无评级详情"), fundCode);
    /// <summary>
    /// starText follows the code after a single space; an empty starText leaves that trailing space
    /// in place, unlike FormatRatingOnlyCode, which has none.
    /// </summary>
    public static string FormatRatingWithStar(string fundCode, string starText) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRatingWithStar", "基金评级：{0} {1}"), fundCode, starText); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatRatingOnlyCode(string code) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRatingOnlyCode", "基金评级：{0}"), code); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// calYear is written as a plain integer; the code and year are separated by one space before
    /// the failure wording.
    /// </summary>
    public static string FormatHoldingsFailed(string fundCode, int calYear) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatHoldingsFailed", "重仓透视：{0} {1} 加载失败"), fundCode, calYear);
    public static string FormatHoldings(string fundCode, string panelTitle) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatHoldings", "重仓透视：{0} {1}"), fundCode, panelTitle); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatRatingLoadFailed(string fundCode) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRatingLoadFailed", "基金评级：{0} 加载失败"), fundCode); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatGuZhiTrend(string fundCode, string hint) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatGuZhiTrend", "估值走势：{0} {1}"), fundCode, hint);
    public static string FormatNavTrendOtherTab(string tabText) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatNavTrendOtherTab", "净值走势：{0}"), tabText); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// count is inserted as an invariant integer; zero is not special-cased, so an empty catalog
    /// still reports 0.
    /// </summary>
    public static string FormatRailCatalog(string tabText, int count) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRailCatalog", "详情右栏：{0} {1} 只（全量目录）"), tabText, count);
    public static string FormatRailNavList(int count) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRailNavList", "详情右栏：净值列表 {0} 条"), count);
    public static string FormatOpenDetailFailed(string code, string message) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatOpenDetailFailed", "打开基金详情失败：{0} {1}"), code, message);
    /// <summary>
    /// FormatDetailLocal, FormatDetailLoaded and FormatDetailBasic share the code, space, name
    /// layout and differ only in the parenthetical note after the name: local data after a failed
    /// request, fully loaded detail, or no note at all.
    /// </summary>
    public static string FormatDetailLocal(string code, string name) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatDetailLocal", "基金详情：{0} {1}（接口失败，使用本地数据）"), code, name);
    public static string FormatDetailLoaded(string code, string name) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatDetailLoaded", "基金详情：{0} {1}（真实详情已加载）"), code, name);
    public static string FormatDetailBasic(string code, string name) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatDetailBasic", "基金详情：{0} {1}"), code, name);
    /// <summary>
    /// Unlike the other Format methods it takes no arguments and skips string.Format, so any braces
    /// in its text reach the user exactly as stored.
    /// </summary>
    public static string FormatTrendPanned() => UiMessages.Get("MwFundDetailFormatTrendPanned", "净值走势图：已按时间轴平移视图。");
    /// <summary>
    /// rangeLabel is inserted as given; building the label, for example with RangeTo between two
    /// dates, happens before this call.
    /// </summary>
    public static string FormatTrendRangeSelected(string rangeLabel) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendRangeSelected", "净值走势图：已选择区间 {0}，底部已显示区间统计。"), rangeLabel);
    public static string FormatTrendBaselineSet(string text) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendBaselineSet", "净值走势图：已设置基准位 {0}"), text); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// Both NeedEnd messages take the already chosen start label; this one is for a plain selection
    /// and FormatTrendNeedEndForStat for a pending range statistic.
    /// </summary>
    public static string FormatTrendNeedEndAfterStart(string startLabel) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendNeedEndAfterStart", "净值走势图：请先左键选择时间区间。已选起点 {0}，请继续左键选择终点。"), startLabel);
    public static string FormatTrendNeedEndForStat(string startLabel) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendNeedEndForStat", "净值走势图：已选起点 {0}，请继续左键选择终点，再执行区间统计。"), startLabel);
    /// <summary>
    /// Only the template is scanned for placeholders, so braces or backslashes inside filePath are
    /// shown verbatim.
    /// </summary>
    public static string FormatTrendExported(string filePath) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendExported", "净值走势图：已导出 CSV {0}"), filePath); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatTrendExportFailed(string reason) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendExportFailed", "净值走势图：导出失败，{0}"), reason); // dotnet-ui-copy-ignore: 文案模板
    public static string FormatTrendEmpty(string emptyText) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendEmpty", "净值走势图：{0}"), emptyText); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// Nothing here adds 1: the caller passes the display number, so 3 yields 点3 and passing 0
    /// yields 点0.
    /// </summary>
    public static string FormatPointIndex(int oneBased) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatPointIndex", "点{0}"), oneBased);
    /// <summary>
    /// start and end are joined by two hyphens inside ASCII parentheses: "A" and "B" give
    /// 区间统计(A--B).
    /// </summary>
    public static string FormatRangeStatsTitle(string start, string end) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatRangeStatsTitle", "区间统计({0}--{1})"), start, end); // dotnet-ui-copy-ignore: ASCII 括号与连字符
    /// <summary>
    /// The date renders as a four-digit year, month and day joined by hyphens, with no conversion
    /// based on its Kind; nav always shows four decimals with a period, so 2 becomes 2.0000 and 1.5
    /// becomes 1.5000.
    /// </summary>
    public static string FormatHoverDateNav(DateTime date, double nav) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatHoverDateNav", "日期:{0:yyyy-MM-dd} {1:0.0000}"), date, nav); // dotnet-ui-copy-ignore: 数值键值对模板
    /// <summary>
    /// actionName is placed directly before the following words with no separating space.
    /// </summary>
    public static string FormatUnsupportedAction(string actionName) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatUnsupportedAction", "净值走势图：{0}暂未接入，本轮保持灰置。"), actionName);
    public static string FormatTrendIndexNoDaily(string code) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendIndexNoDaily", "净值走势图：指数 {0} 无可用日K"), code); // dotnet-ui-copy-ignore: 文案模板
    /// <summary>
    /// codes is one string, so joining several overlay codes and choosing the separator happens
    /// before this call.
    /// </summary>
    public static string FormatTrendOverlayLoaded(string codes) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MwFundDetailFormatTrendOverlayLoaded", "净值走势图：已叠加 {0}"), codes); // dotnet-ui-copy-ignore: 文案模板
}
