/*
 * Supplies the user-facing strings for the main window's chrome overlays and lists. Each member
 * looks up a message key through UiMessages.Get and passes a built-in Chinese text as the
 * fallback. Properties are expression-bodied, so the lookup runs again on every read and this
 * class caches nothing. The Format methods use the returned text as a composite format template
 * and fill it with CultureInfo.CurrentCulture. The callers' numbers and names are inserted
 * positionally as {0}, {1} and so on. If a configured template refers to an index beyond the
 * arguments a method passes, string.Format throws FormatException; extra arguments the template
 * does not use are ignored.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>MainWindow Chrome 浮层/列表文案（Application）。</summary>
public static class ChromeSurfacesCopyPresenter
{
    /// <summary>
    /// Shown in place of a missing value; the fallback is three hyphens rather than an empty
    /// string, so the slot stays visibly filled.
    /// </summary>
    public static string NullPlaceholder => UiMessages.Get("ChromeSurfaceNullPlaceholder", "---");

    public static string IndexPanelOpenFailed => UiMessages.Get("ChromeSurfaceIndexPanelOpenFailed", "指数面板打开失败，请查看日志");

    public static string ListedQuoteNeedLogin => UiMessages.Get("ChromeSurfaceListedQuoteNeedLogin", "场内报价需登录行情");

    public static string ListedListLoadedNoQuote => UiMessages.Get("ChromeSurfaceListedListLoadedNoQuote", "场内列表已载入（报价暂不可用）");

    /// <summary>
    /// Diagnostic-style status for a listed-quote refresh, with the counts as key=value pairs. With
    /// the fallback template, visible=12, quoted=10 and elapsedMs=350 give "场内报价刷新 visible=12
    /// quoted=10 elapsedMs=350"; a {0} with no format specifier prints the integer without group
    /// separators.
    /// </summary>
    public static string FormatListedQuoteRefresh(int visible, int quoted, long elapsedMs) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceListedQuoteRefresh", "场内报价刷新 visible={0} quoted={1} elapsedMs={2}"),
            visible,
            quoted,
            elapsedMs);

    /// <summary>
    /// Takes only the visible row count, because by its name and text it is used when no quotes
    /// came back at all.
    /// </summary>
    public static string FormatListedQuoteEmpty(int visible) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceListedQuoteEmpty", "场内报价为空 visible={0}（检查行情源）"),
            visible);

    public static string NoCompanyInfo => UiMessages.Get("ChromeSurfaceNoCompanyInfo", "暂无管理公司信息");

    public static string NoManagerInfo => UiMessages.Get("ChromeSurfaceNoManagerInfo", "暂无基金经理信息");

    public static string ManagerPickerUnavailable => UiMessages.Get("ChromeSurfaceManagerPickerUnavailable", "无法打开经理选择框");

    public static string PickManagerTitle => UiMessages.Get("ChromeSurfacePickManagerTitle", "选择基金经理");

    public static string OpenTopicPrimary => UiMessages.Get("ChromeSurfaceOpenTopicPrimary", "打开专题");

    public static string AppearanceApplied => UiMessages.Get("ChromeSurfaceAppearanceApplied", "已应用外观设置");

    public static string AppearanceReset => UiMessages.Get("ChromeSurfaceAppearanceReset", "已恢复默认外观");

    public static string UpgradeUiNotReady => UiMessages.Get("ChromeSurfaceUpgradeUiNotReady", "界面未就绪，无法检查更新。");

    public static string UpgradeChecking => UiMessages.Get("ChromeSurfaceUpgradeChecking", "正在检查更新…");

    public static string UpgradeCheckDone => UiMessages.Get("ChromeSurfaceUpgradeCheckDone", "检查更新完成。");

    /// <summary>
    /// Fixed text with a literal 0 in it; nothing is substituted, unlike FormatMinuteQuote below,
    /// which carries the real count.
    /// </summary>
    public static string MinuteEmptyHint => UiMessages.Get("ChromeSurfaceMinuteEmptyHint", "分时点数: 0（Redis32 当日分时应非空）");

    public static string DailyEmptyShort => UiMessages.Get("ChromeSurfaceDailyEmptyShort", "日K: 0");

    public static string IndexFallbackLocalDaily => UiMessages.Get("ChromeSurfaceIndexFallbackLocalDaily", "行情暂用本机日K收盘（实时接口不可用）");

    /// <summary>
    /// The label comes before the row count, so "近一年" with 300 gives "示例网基金评级已更新 近一年=300 条" under
    /// the fallback template.
    /// </summary>
    public static string FormatRatingUpdated(string label, int totalRows) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceRatingUpdated", "示例网基金评级已更新 {0}={1} 条"),
            label,
            totalRows);

    public static string FormatRatingRefreshFailed(string message) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceRatingRefreshFailed", "基金评级刷新失败：{0}"),
            message);

    public static string FormatSwitchFundDetail(string fundCode) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceSwitchFundDetail", "切换基金详情：{0}"),
            fundCode);

    /// <summary>
    /// Subtitle while a manager is loading, joined by a middle dot: uid 1024 with hint "某公司" gives
    /// "编号 1024 · 某公司".
    /// </summary>
    public static string FormatManagerLoadingSubtitle(int mgrUid, string companyHint) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerLoadingSubtitle", "编号 {0} · {1}"),
            mgrUid,
            companyHint);

    public static string FormatManagerTopic(string managerName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerTopic", "经理专题：{0}"),
            managerName);

    public static string FormatManagerListUpdated(string label, int indexRows) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerListUpdated", "基金经理列表已更新 {0}={1}"),
            label,
            indexRows);

    public static string FormatManagerListRefreshFailed(string message) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerListRefreshFailed", "基金经理列表刷新失败：{0}"),
            message);

    public static string FormatManagerChangeUpdated(int totalRows) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerChangeUpdated", "经理变更列表已更新 {0} 条"),
            totalRows);

    public static string FormatManagerListLocate(string name) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceManagerListLocate", "经理列表定位：{0}"),
            name);

    /// <summary>
    /// Title used in place of a company name, built only from the numeric uid, e.g. 57 gives "公司
    /// 57".
    /// </summary>
    public static string FormatCompanyFallbackTitle(int uid) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyFallbackTitle", "公司 {0}"),
            uid);

    public static string FormatCompanyLoadingSubtitle(int uid) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyLoadingSubtitle", "公司编号 {0}"),
            uid);

    public static string FormatCompanyTopic(string companyName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyTopic", "公司专题：{0}"),
            companyName);

    public static string FormatCompanyAnalysis(string companyName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyAnalysis", "基金公司分析：{0}"),
            companyName);

    /// <summary>
    /// Whatever integer is passed is printed as is; the value is not checked or clamped to a star
    /// range here.
    /// </summary>
    public static string FormatStarText(int star) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceStarText", "{0} 星"),
            star);

    public static string FormatCompanyListUpdated(string segmentTitle, int rows) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyListUpdated", "基金公司列表已更新 {0}={1}"),
            segmentTitle,
            rows);

    public static string FormatCompanyListRefreshFailed(string message) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceCompanyListRefreshFailed", "基金公司列表刷新失败：{0}"),
            message);

    public static string FormatAppearanceSaveFailed(string message) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceAppearanceSaveFailed", "保存失败：{0}"),
            message);

    /// <summary>
    /// The fallback text has two spaces before 交易日, and tradeDay is inserted as the caller
    /// formatted it.
    /// </summary>
    public static string FormatIndexWsFallbackRest(string tradeDay) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceIndexWsFallbackRest", "指数 WS 流断开，回退 REST  交易日 {0}"),
            tradeDay);

    /// <summary>
    /// lastTime is passed in already formatted, so this method sets no time format; 240 bars at
    /// "15:00" give "分时 240 点  最新时点 15:00".
    /// </summary>
    public static string FormatMinuteQuote(int barCount, string lastTime) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceMinuteQuote", "分时 {0} 点  最新时点 {1}"),
            barCount,
            lastTime);

    /// <summary>
    /// Only the bar count is substituted; the MA5/10/20/30/60 list is fixed text in the template.
    /// </summary>
    public static string FormatDailyQuote(int barCount) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceDailyQuote", "日K {0} 根  MA5/10/20/30/60"),
            barCount);

    /// <summary>
    /// Mixes the code and the bar count into a key=value line, e.g. code "510300" and 120 bars give
    /// "场内 Chart 日K code=510300 bars=120".
    /// </summary>
    public static string FormatListedChartDaily(string code, int bars) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("ChromeSurfaceListedChartDaily", "场内 Chart 日K code={0} bars={1}"),
            code,
            bars);
}
