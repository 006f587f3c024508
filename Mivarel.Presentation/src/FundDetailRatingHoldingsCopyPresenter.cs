/*
 * Supplies the holdings panel's title, metric labels and formatted captions. Each property and
 * format method looks its text up in UiMessages by key on every call, passing the Chinese text as
 * the default.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情页「重仓透视」平台无关展示文案（不依赖 UI 平台类型）。
/// </summary>
public static class FundDetailRatingHoldingsCopyPresenter
{
    public static string PanelTitle =>
        UiMessages.Get("FundDetailRatingHoldingsPanelTitle", "重仓透视");

    public static string MetricTop10Weight =>
        UiMessages.Get("FundDetailRatingHoldingsMetricTop10Weight", "Top10 权重");

    public static string MetricAvgTurnover =>
        UiMessages.Get("FundDetailRatingHoldingsMetricAvgTurnover", "平均换手");

    public static string MetricHhi =>
        UiMessages.Get("FundDetailRatingHoldingsMetricHhi", "集中度 HHI");

    /// <summary>
    /// Formatting uses InvariantCulture, so it does not depend on the current culture. With the
    /// default template, 2024 gives "2024 自然年 · 重仓透视".
    /// </summary>
    public static string FormatYearPanelTitle(int year) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingHoldingsFormatYearPanelTitle", "{0} 自然年 · 重仓透视"),
            year);

    public static string FormatReportDate(string reportDate) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingHoldingsFormatReportDate", "报告日 {0}"),
            reportDate);

    public static string FormatPrimaryStyle(string label) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingHoldingsFormatPrimaryStyle", "主风格 · {0}"),
            label);

    public static string FormatSecondaryStyle(string label) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingHoldingsFormatSecondaryStyle", "次风格 · {0}"),
            label);
}
