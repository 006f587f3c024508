/*
 * Supplies the season report tab's placeholders and status lines as plain texts and format
 * templates, each fetched by key from UiMessages.Get with a Chinese default. Every format method
 * fills its template with string.Format under the invariant culture. A translated template must
 * therefore keep the same numbered placeholders.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>季报 Tab 可见文案（可单测）。</summary>
public static class FundSeasonReportPanelCopyPresenter
{
    public static string SearchPlaceholderStock => UiMessages.Get("FundSeasonReportPanelSearchPlaceholderStock", "股票代码或名称…");
    public static string SearchPlaceholderFund => UiMessages.Get("FundSeasonReportPanelSearchPlaceholderFund", "基金代码/名称/拼音…");
    public static string ClientNotInitialized => UiMessages.Get("FundSeasonReportPanelClientNotInitialized", "季报客户端未初始化");
    public static string NeedSelectPeriod => UiMessages.Get("FundSeasonReportPanelNeedSelectPeriod", "请选择报告期");

    /// <summary>
    /// The plain texts above use keys with the FundSeasonReportPanel prefix, while the format
    /// templates use the FdSeasonReport prefix.
    /// </summary>
    public static string FormatWaitingInit(string period) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatWaitingInit", "报告期 {0} · 等待初始化"), period);

    /// <summary>
    /// Argument order differs between methods. The status texts take tab then period, while
    /// FormatNoData and FormatOpenThenLoad take period then tab, with {0} as the period.
    /// </summary>
    public static string FormatStatus(string tab, string period) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatStatus", "季报 {0} {1}"), tab, period);

    public static string FormatStatusWithTotal(string tab, string period, int total) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatStatusWithTotal", "季报 {0} {1} {2}"), tab, period, total);

    public static string FormatNoData(string period, string tab) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatNoData", "报告期 {0} · {1} 暂无数据"), period, tab);

    public static string FormatSearchNotFound(string searchText) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatSearchNotFound", "未找到「{0}」"), searchText);

    public static string FormatLoadFailed(string period) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatLoadFailed", "报告期 {0} · 加载失败"), period);

    public static string FormatSelectPeriodToShow(string tab) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatSelectPeriodToShow", "选择报告期后显示{0}"), tab);

    public static string FormatOpenThenLoad(string period, string tab) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdSeasonReportFormatOpenThenLoad", "报告期 {0} · 打开季报后加载{1}"), period, tab);
}
