/*
 * Period captions, each looked up through UiMessages.Get on every read with a key and a Chinese
 * default. The three PanStats suffixes are the fuller chart titles used for Daily, Weekly and
 * Monthly.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketPeriodCopyPresenter
{
    public static string Intraday => UiMessages.Get("IdxPeriodIntraday", "分时");
    public static string Daily => UiMessages.Get("IdxPeriodDaily", "日K");
    public static string Weekly => UiMessages.Get("IdxPeriodWeekly", "周K");
    public static string Monthly => UiMessages.Get("IdxPeriodMonthly", "月K");
    public static string Min1 => UiMessages.Get("IdxPeriodMin1", "1分");
    public static string Min3 => UiMessages.Get("IdxPeriodMin3", "3分");
    public static string Min5 => UiMessages.Get("IdxPeriodMin5", "5分");
    public static string Min15 => UiMessages.Get("IdxPeriodMin15", "15分");
    public static string Min30 => UiMessages.Get("IdxPeriodMin30", "30分");
    public static string Min60 => UiMessages.Get("IdxPeriodMin60", "60分");
    public static string Min240 => UiMessages.Get("IdxPeriodMin240", "240分");
    public static string DailyPanStatsSuffix => UiMessages.Get("IdxPeriodDailyPanStatsSuffix", "日K  左拖平移  右拖统计");
    public static string WeeklyPanStatsSuffix => UiMessages.Get("IdxPeriodWeeklyPanStatsSuffix", "周K  左拖平移  右拖统计");
    public static string MonthlyPanStatsSuffix => UiMessages.Get("IdxPeriodMonthlyPanStatsSuffix", "月K  左拖平移  右拖统计");

    /// <summary>
    /// Appends a literal K that is not looked up through UiMessages, so the default Min5 label 5分
    /// becomes 5分K.
    /// </summary>
    public static string FormatMinuteCandleTitle(string periodLabel) => periodLabel + "K";
}
