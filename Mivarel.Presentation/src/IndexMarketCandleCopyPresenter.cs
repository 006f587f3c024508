/*
 * Builds the chart labels and tooltip lines for candle views. Each member looks up a localized
 * string by key through UiMessages.Get, with a Chinese fallback. The Format methods use that
 * string as a composite format pattern and fill it with InvariantCulture, so numbers use a dot as
 * the decimal separator. Members are expression-bodied, so the lookup runs again on every read.
 */
using System;
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>K 线悬停提示与图表标签文案。<br/>
/// 全部经 <see cref="Mivarel.Application.Ui.UiMessages.Get(string, string)"/> 取本地化文本。</summary>
public static class IndexMarketCandleCopyPresenter {
    public static string WeekdaySun => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdaySun", "日");
    public static string WeekdayMon => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdayMon", "一");
    public static string WeekdayTue => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdayTue", "二");
    public static string WeekdayWed => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdayWed", "三");
    public static string WeekdayThu => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdayThu", "四");
    public static string WeekdayFri => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdayFri", "五");
    public static string WeekdaySat => Mivarel.Application.Ui.UiMessages.Get("IdxCandleWeekdaySat", "六");
    public static string SeriesValue => Mivarel.Application.Ui.UiMessages.Get("IdxCandleSeriesValue", "数值");

    public static string Open => Mivarel.Application.Ui.UiMessages.Get("IdxCandleOpen", "开盘");
    public static string Close => Mivarel.Application.Ui.UiMessages.Get("IdxCandleClose", "收盘");
    public static string High => Mivarel.Application.Ui.UiMessages.Get("IdxCandleHigh", "最高");
    public static string Low => Mivarel.Application.Ui.UiMessages.Get("IdxCandleLow", "最低");
    public static string Change => Mivarel.Application.Ui.UiMessages.Get("IdxCandleChange", "涨跌");
    /// <summary>
    /// Reuses the shared change-percent label instead of a candle-specific key.
    /// </summary>
    public static string ChangePct => MarketChangePctCopyPresenter.ChangePctLabel;
    public static string Amplitude => Mivarel.Application.Ui.UiMessages.Get("IdxCandleAmplitude", "振幅");
    public static string Volume => Mivarel.Application.Ui.UiMessages.Get("IdxCandleVolume", "成交量");
    public static string Amount => Mivarel.Application.Ui.UiMessages.Get("IdxCandleAmount", "成交额");
    public static string LastPrice => Mivarel.Application.Ui.UiMessages.Get("IdxCandleLastPrice", "现价");
    public static string AvgPrice => Mivarel.Application.Ui.UiMessages.Get("IdxCandleAvgPrice", "均价");
    public static string EmptyText => Mivarel.Application.Ui.UiMessages.Get("IdxCandleEmptyText", "---");
    /// <summary>
    /// Serves only as a sample value. Its text comes straight from the localization table rather
    /// than through FormatYi, so the two can differ if they are translated separately.
    /// </summary>
    public static string MeasureWidthYiSample => Mivarel.Application.Ui.UiMessages.Get("IdxCandleMeasureWidthYiSample", "99999.99亿");

    /// <summary>
    /// Translated patterns must keep their placeholder indexes within the arguments passed, or
    /// string.Format throws a FormatException.
    /// </summary>
    public static string FormatBarOpen(double open)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatBarOpen", "开盘  {0:0.00}"), open);
    public static string FormatBarHigh(double high)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatBarHigh", "最高  {0:0.00}"), high);
    public static string FormatBarLow(double low)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatBarLow", "最低  {0:0.00}"), low);
    public static string FormatBarClose(double close)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatBarClose", "收盘  {0:0.00}"), close);
    /// <summary>
    /// This is a three-section format: positive values get a plus, negatives a minus, and zero
    /// neither. Example: 1.234 gives "+1.23", while -0.001 rounds to zero and uses the third
    /// section, giving "0.00".
    /// </summary>
    public static string FormatChange(double change)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatChange", "涨跌  {0:+0.00;-0.00;0.00}"), change);
    /// <summary>
    /// The percent sign sits outside the format item, so it is a literal. Example: 1.5 prints as
    /// "+1.50%" and is not multiplied by 100.
    /// </summary>
    public static string FormatPct(double pct)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatPct", "幅度  {0:+0.00;-0.00;0.00}%"), pct);
    public static string FormatAmplitude(double amplitude)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatAmplitude", "振幅  {0:0.00}%"), amplitude);
    /// <summary>
    /// Volume and amount arrive already formatted; these methods only add the label.
    /// </summary>
    public static string FormatVolumeLabel(string volumeText)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatVolumeLabel", "总手  {0}"), volumeText);
    public static string FormatAmountLabel(string amountText)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatAmountLabel", "金额  {0}"), amountText);
    /// <summary>
    /// The date prints as yyyyMMdd with no separators, and the weekday text is inserted as given.
    /// </summary>
    public static string FormatDailyTitle(DateTime date, string weekday)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatDailyTitle", "{0:yyyyMMdd} 周{1}"), date, weekday);
    /// <summary>
    /// All four values share one pattern with two decimals each. Example: 1 prints as "1.00".
    /// </summary>
    public static string FormatOhlcCompact(double open, double high, double low, double close)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatOhlcCompact", "开 {0:0.00}  高 {1:0.00}  低 {2:0.00}  收 {3:0.00}"), open, high, low, close);
    public static string FormatLastAvg(double price, double avg)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatLastAvg", "现价 {0:0.00}  均价 {1:0.00}"), price, avg);
    public static string FormatLast(double price)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatLast", "现价  {0:0.00}"), price);
    public static string FormatAvg(double avg)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatAvg", "均价  {0:0.00}"), avg);
    /// <summary>
    /// No unit scaling happens here, so the value is printed as passed and must already be in the
    /// target unit. Example: 3.456 gives "3.46亿".
    /// </summary>
    public static string FormatYi(double value)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatYi", "{0:0.00}亿"), value);
    public static string FormatWan(double value)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatWan", "{0:0.00}万"), value);
    /// <summary>
    /// Unlike FormatDailyTitle, the weekday comes first and the date uses dashes.
    /// </summary>
    public static string FormatWeekdayDate(string weekday, DateTime date)
    => string.Format(CultureInfo.InvariantCulture, Mivarel.Application.Ui.UiMessages.Get("IdxCandleFormatWeekdayDate", "周{0} {1:yyyy-MM-dd}"), weekday, date);
    /// <summary>
    /// This sample is built through FormatDailyTitle, so it follows the same localized pattern as
    /// real titles and is rebuilt on each read.
    /// </summary>
    public static string MeasureHeaderWeekdaySample => FormatDailyTitle(new DateTime(2026, 10, 13), WeekdayTue);
}
