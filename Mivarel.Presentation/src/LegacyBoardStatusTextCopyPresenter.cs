/*
 * Provides bottom status bar copy: fixed strings for loading, network, business interface and
 * trade-day states, weekday and day tokens, and formatters that fill counts, names and dates into
 * templates. Every string is looked up through UiMessages by key with a Chinese default passed
 * alongside. The formatters use invariant culture, so dates and numbers do not follow the thread
 * culture. Results can be composed, such as a trade-day text passed into the source detail
 * formatter.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>底栏 / 状态文案（Loading、网络、交易日、源名展示、详情字符串）。</summary>
public static class LegacyBoardStatusTextCopyPresenter
{
    public static string LoadingLocalNavSnapshot =>
        UiMessages.Get("BoardStatusLoadingLocalNavSnapshot", "首屏数据：正在读取本地净值快照...");

    public static string FilterMoneyNavAll =>
        UiMessages.Get("BoardStatusFilterMoneyNavAll", "筛选：货币净值显示全部");

    public static string CrmPending =>
        UiMessages.Get("BoardStatusCrmPending", "业务接口：待检测");

    public static string CrmReady =>
        UiMessages.Get("BoardStatusCrmReady", "业务接口：正常");

    public static string SourceNotLoaded =>
        UiMessages.Get("BoardStatusSourceNotLoaded", "首屏数据：未加载");

    public static string WaitingFirstScreen =>
        UiMessages.Get("BoardStatusWaitingFirstScreen", "等待首屏数据");

    public static string TradeDayUnknown =>
        UiMessages.Get("BoardStatusTradeDayUnknown", "交易日未知");

    public static string NetworkOnline =>
        UiMessages.Get("BoardStatusNetworkOnline", "网络：在线");

    public static string NetworkOffline =>
        UiMessages.Get("BoardStatusNetworkOffline", "网络：离线");

    /// <summary>
    /// Same leading text as the defaults of SourceNotLoaded and the row-count templates, but with
    /// no value after it.
    /// </summary>
    public static string SourcePrefix =>
        UiMessages.Get("BoardStatusSourcePrefix", "首屏数据：");

    public static string ReasonUnknown =>
        UiMessages.Get("BoardStatusReasonUnknown", "原因未知");

    public static string WeekdayMon => UiMessages.Get("BoardStatusWeekdayMon", "星期一");
    public static string WeekdayWed => UiMessages.Get("BoardStatusWeekdayWed", "星期三");
    public static string WeekdayTue => UiMessages.Get("BoardStatusWeekdayTue", "星期二");
    public static string WeekdayFri => UiMessages.Get("BoardStatusWeekdayFri", "星期五");
    public static string WeekdaySat => UiMessages.Get("BoardStatusWeekdaySat", "星期六");
    public static string WeekdayThu => UiMessages.Get("BoardStatusWeekdayThu", "星期四");
    public static string WeekdaySun => UiMessages.Get("BoardStatusWeekdaySun", "星期日");
    /// <summary>
    /// The default ends with a space, unlike DayToken, so any text that follows it stays separated.
    /// </summary>
    public static string DaySpace => UiMessages.Get("BoardStatusDaySpace", "日 ");
    public static string WeekdayToken => UiMessages.Get("BoardStatusWeekdayToken", "星期");
    public static string DayToken => UiMessages.Get("BoardStatusDayToken", "日");
    public static string FormatTradeDay(string tradeDay) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatTradeDay", "交易日 {0}"),
            tradeDay);

    /// <summary>
    /// Joins four parts with full-width semicolons; e.g. source "A", trade-day text "T", 12 visible
    /// of 40 source rows gives "A；T；显示 12/40" under the default template.
    /// </summary>
    public static string FormatSourceDetail(
        string normalizedSource,
        string tradeDayText,
        int visibleRowCount,
        int sourceRowCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatSourceDetail", "{0}；{1}；显示 {2}/{3}"),
            normalizedSource,
            tradeDayText,
            visibleRowCount,
            sourceRowCount);

    /// <summary>
    /// The yyyy年MM月dd日 pattern zero-pads month and day, and weekdayCn is appended directly with no
    /// separator, so passing WeekdayMon ends the text with 星期一.
    /// </summary>
    public static string FormatChineseDateWithWeek(DateOnly result, string weekdayCn) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatChineseDateWithWeek", "{0:yyyy年MM月dd日}{1}"),
            result,
            weekdayCn);

    /// <summary>
    /// E.g. 1234 gives "首屏数据：snapshot2/latest / 1234 行" under the default template.
    /// </summary>
    public static string FormatSnapshot2LatestRows(int rowCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatSnapshot2LatestRows", "首屏数据：snapshot2/latest / {0} 行"),
            rowCount);

    /// <summary>
    /// displayName fills the source slot, and the row count follows after a slash.
    /// </summary>
    public static string FormatNamedSourceRows(string displayName, int rowCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatNamedSourceRows", "首屏数据：{0} / {1} 行"),
            displayName,
            rowCount);

    /// <summary>
    /// Same layout as the named-source text, with a fixed source label.
    /// </summary>
    public static string FormatLocalFallbackRows(int rowCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatLocalFallbackRows", "首屏数据：首页快照/本地补位 / {0} 行"),
            rowCount);

    public static string FormatMoneyNavAllRows(int rowCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatMoneyNavAllRows", "货币净值：已显示全部货币基金 {0} 行"),
            rowCount);

    /// <summary>
    /// companyCount is inserted as given, so zero yields "公司 0 家" rather than falling back to
    /// CrmReady.
    /// </summary>
    public static string FormatCrmReadyWithCount(int companyCount) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatCrmReadyWithCount", "业务接口：正常 / 公司 {0} 家"),
            companyCount);

    /// <summary>
    /// normalizedReason follows the full-width comma directly; ReasonUnknown is a separate string
    /// for when no reason text exists.
    /// </summary>
    public static string FormatCrmFailed(string normalizedReason) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("BoardStatusFormatCrmFailed", "业务接口：异常，{0}"),
            normalizedReason);
}
