/*
 * Supplies the fixed prefixes and templates for the chart's quantitative readout. Each string is
 * looked up through UiMessages with a built-in Chinese fallback, and placeholders are filled using
 * the invariant culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>图表量化读出固定前缀文案（WinForms 呈现层）。</summary>
public static class IndexMarketChartReadoutCopyPresenter
{
    /// <summary>
    /// The lookup runs on every access; nothing is cached here.
    /// </summary>
    public static string QuantVerdictLead => UiMessages.Get("IndexMarketChartReadoutQuantVerdictLead", "量化结论：");

    /// <summary>
    /// The verdict is appended with no separator; the fallback lead already ends in a colon.
    /// </summary>
    public static string FormatQuantVerdict(string verdict) =>
        QuantVerdictLead + verdict;

    public static string FormatEventSince(string eventDateText) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketChartReadoutFormatEventSince", "事件自 {0}"),
            eventDateText);

    public static string FormatDaysInState(int days) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketChartReadoutFormatDaysInState", "已持续 {0} 日"),
            days);
}
