/*
 * Supplies the user-visible texts of the read-only as-of table area. Each text is fetched through
 * UiMessages.Get by a key, with the Chinese literal passed as the second argument. The Format
 * methods fill those templates with InvariantCulture, and dates print through the yyyy-MM-dd
 * format specifier. Every property is expression-bodied, so it is looked up again on each access.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>历史整表只读区域用户可见文案。</summary>
public static class BoardHistoryAsOfCopyPresenter
{
    /// <summary>按日查询控件占位文案。</summary>
    public static string PickDate => UiMessages.Get("BoardAsOfPickDate", "选择日期");

    // 星期展示（全称）
    public static string WeekdayMon => UiMessages.Get("BoardAsOfWeekdayMon", "星期一");
    /// <summary>
    /// Read through ToWeekdayCn by name, so the order of the declarations does not matter.
    /// </summary>
    public static string WeekdayWed => UiMessages.Get("BoardAsOfWeekdayWed", "星期三");
    public static string WeekdayTue => UiMessages.Get("BoardAsOfWeekdayTue", "星期二");
    public static string WeekdayFri => UiMessages.Get("BoardAsOfWeekdayFri", "星期五");
    public static string WeekdaySat => UiMessages.Get("BoardAsOfWeekdaySat", "星期六");
    public static string WeekdayThu => UiMessages.Get("BoardAsOfWeekdayThu", "星期四");
    public static string WeekdaySun => UiMessages.Get("BoardAsOfWeekdaySun", "星期日");

    /// <summary>
    /// The short forms back ToWeekdayShortCn and the grey weekday text on the date button.
    /// </summary>
    public static string WeekdayMonShort => UiMessages.Get("BoardAsOfWeekdayMonShort", "周一");
    public static string WeekdayWedShort => UiMessages.Get("BoardAsOfWeekdayWedShort", "周三");
    public static string WeekdayTueShort => UiMessages.Get("BoardAsOfWeekdayTueShort", "周二");
    public static string WeekdayFriShort => UiMessages.Get("BoardAsOfWeekdayFriShort", "周五");
    public static string WeekdaySatShort => UiMessages.Get("BoardAsOfWeekdaySatShort", "周六");
    public static string WeekdayThuShort => UiMessages.Get("BoardAsOfWeekdayThuShort", "周四");
    public static string WeekdaySunShort => UiMessages.Get("BoardAsOfWeekdaySunShort", "周日");

    /// <summary>
    /// Used by the header formatter when the row count is zero or negative.
    /// </summary>
    public static string FormatSectionNoDisclosure(string sectionLabel, DateOnly asOfDate)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatSectionNoDisclosure", "{0} {1:yyyy-MM-dd}（该日暂无披露）"), sectionLabel, asOfDate);

    public static string FormatNoDisclosure(DateOnly asOfDate)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatNoDisclosure", "{0:yyyy-MM-dd}（该日暂无披露）"), asOfDate);

    /// <summary>
    /// Selected by FormatAsOfEmptyBody only when the date equals today.
    /// </summary>
    public static string FormatTodayNavPending(DateOnly asOfDate)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatTodayNavPending", "{0:yyyy-MM-dd} 今日净值尚未公布，请晚间再试。"), asOfDate);

    /// <summary>
    /// The empty-body text for any date other than today.
    /// </summary>
    public static string FormatDayNoDisclosure(DateOnly asOfDate)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatDayNoDisclosure", "{0:yyyy-MM-dd} 该日暂无披露"), asOfDate);

    public static string FormatPickDateHint(string sectionLabel)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatPickDateHint", "请选择日期查看{0}（按日整表）。"), sectionLabel);

    public static string FormatSelectedReadyQuery(DateOnly asOfDate)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatSelectedReadyQuery", "已选 {0:yyyy-MM-dd}，点击查询加载整表。"), asOfDate);

    /// <summary>
    /// FormatAsOfRemoteHint picks this template when fromCache is true, and the online variant
    /// below otherwise.
    /// </summary>
    public static string FormatDailyTableLocal(DateOnly asOfDate, int count)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatDailyTableLocal", "按日整表 {0:yyyy-MM-dd}，本地缓存 {1} 只。"), asOfDate, count);

    public static string FormatDailyTableOnline(DateOnly asOfDate, int count)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatDailyTableOnline", "按日整表 {0:yyyy-MM-dd}，线上 {1} 只。"), asOfDate, count);

    /// <summary>
    /// FormatAsOfHint uses the hit template when matchedCount is positive, and the miss template
    /// below otherwise.
    /// </summary>
    public static string FormatDailyFilterHit(DateOnly asOfDate, int matchedCount, int sourceCount)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatDailyFilterHit", "按日筛选 {0:yyyy-MM-dd}，命中 {1} / {2}。"), asOfDate, matchedCount, sourceCount);

    public static string FormatDailyFilterMiss(DateOnly asOfDate, int sourceCount)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatDailyFilterMiss", "按日筛选 {0:yyyy-MM-dd}：热壳 {1} 行中无该日披露。"), asOfDate, sourceCount);

    /// <summary>
    /// A fixed text with no placeholders.
    /// </summary>
    public static string TokenMissingLoadFailed => UiMessages.Get("BoardAsOfTokenMissingLoadFailed", "无法获取访问令牌，历史整表加载失败。");

    /// <summary>
    /// dateIso is inserted verbatim. Unlike the DateOnly overloads, this applies no date
    /// formatting.
    /// </summary>
    public static string FormatLoadingTable(string dateIso)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatLoadingTable", "正在加载 {0} 整表…"), dateIso);

    public static string FormatLoadFailed(string dateIso, string message)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatLoadFailed", "加载 {0} 失败：{1}"), dateIso, message);

    public static string FormatCompareComputing(string dateIso)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatCompareComputing", "正在计算 {0} 比较列…"), dateIso);

    /// <summary>
    /// The failure message is inserted as given, with no trimming or fallback.
    /// </summary>
    public static string FormatCompareFailed(string message)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardAsOfFormatCompareFailed", "比较列计算失败：{0}"), message);
}
