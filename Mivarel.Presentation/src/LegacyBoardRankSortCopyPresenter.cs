/*
 * Supplies the rank-sort header labels, direction words and status line, each looked up through
 * UiMessages.Get by key, with a built-in Chinese text as the second argument. Every property is an
 * expression-bodied getter, so the lookup runs again on each access and nothing is cached here.
 * LegacyBoardRankSortPresenter maps rank columns to these labels and combines a label with a
 * direction word through FormatSortStatus.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 排名排序文案 Presenter。
/// 把表头和状态栏文本从 ViewModel 中剥离出来。
/// MessageKey 示例：<c>BoardRankRankFallback</c>、<c>BoardRankDescending</c>、<c>BoardRankSortDisabled</c>。
/// </summary>
public static class LegacyBoardRankSortCopyPresenter
{
    /// <summary>
    /// Each property's key is "BoardRank" followed by the property's own name. For example,
    /// YearTypeRank uses BoardRankYearTypeRank. Keep that pattern when adding a label.
    /// </summary>
    public static string YearTypeRank => UiMessages.Get("BoardRankYearTypeRank", "1年比较同类排名");

    public static string TwoYearTypeRank => UiMessages.Get("BoardRankTwoYearTypeRank", "2年比较同类排名");

    public static string ThreeYearTypeRank => UiMessages.Get("BoardRankThreeYearTypeRank", "3年比较同类排名");

    public static string FiveYearTypeRank => UiMessages.Get("BoardRankFiveYearTypeRank", "5年比较同类排名");

    public static string ThisYearTypeRank => UiMessages.Get("BoardRankThisYearTypeRank", "今年以来同类排名");

    public static string HalfYearTypeRank => UiMessages.Get("BoardRankHalfYearTypeRank", "半年比较同类排名");

    public static string SinceInceptionTypeRank => UiMessages.Get("BoardRankSinceInceptionTypeRank", "成立以来同类排名");

    /// <summary>
    /// BuildStatusText shows this text when there is no sort state.
    /// </summary>
    public static string SortDisabled => UiMessages.Get("BoardRankSortDisabled", "排名排序：未启用");

    public static string YearAllRank => UiMessages.Get("BoardRankYearAllRank", "1年比较总排名");

    public static string TwoYearAllRank => UiMessages.Get("BoardRankTwoYearAllRank", "2年比较总排名");

    public static string ThreeYearAllRank => UiMessages.Get("BoardRankThreeYearAllRank", "3年比较总排名");

    public static string FiveYearAllRank => UiMessages.Get("BoardRankFiveYearAllRank", "5年比较总排名");

    public static string ThisYearAllRank => UiMessages.Get("BoardRankThisYearAllRank", "今年以来总排名");

    public static string HalfYearAllRank => UiMessages.Get("BoardRankHalfYearAllRank", "半年比较总排名");

    public static string WeekTypeRank => UiMessages.Get("BoardRankWeekTypeRank", "周比较同类排名");

    public static string QuarterTypeRank => UiMessages.Get("BoardRankQuarterTypeRank", "季比较同类排名");

    public static string SinceInceptionAllRank => UiMessages.Get("BoardRankSinceInceptionAllRank", "成立以来总排名");

    public static string DayTypeRank => UiMessages.Get("BoardRankDayTypeRank", "日比较同类排名");

    public static string MonthTypeRank => UiMessages.Get("BoardRankMonthTypeRank", "月比较同类排名");

    public static string WeekAllRank => UiMessages.Get("BoardRankWeekAllRank", "周比较总排名");

    public static string QuarterAllRank => UiMessages.Get("BoardRankQuarterAllRank", "季比较总排名");

    public static string DayAllRank => UiMessages.Get("BoardRankDayAllRank", "日比较总排名");

    public static string MonthAllRank => UiMessages.Get("BoardRankMonthAllRank", "月比较总排名");

    public static string Descending => UiMessages.Get("BoardRankDescending", "倒序");

    /// <summary>
    /// BuildColumnLabel returns this for any column value its switch does not list.
    /// </summary>
    public static string RankFallback => UiMessages.Get("BoardRankRankFallback", "排名");

    public static string Ascending => UiMessages.Get("BoardRankAscending", "正序");

    /// <summary>
    /// The template takes the column label as {0} and the direction word as {1}. With the built-in
    /// texts, YearTypeRank and Descending give "排名排序：1年比较同类排名 倒序". The formatting uses the current
    /// UI culture.
    /// </summary>
    public static string FormatSortStatus(string columnLabel, string directionText) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("BoardRankSortStatus", "排名排序：{0} {1}"), columnLabel, directionText);
}
