/*
 * Supplies the status-bar texts for the valuation board's sort: words for descending and ascending
 * order, names for the estimated-change and deviation columns, an unknown-column fallback, and a
 * template joining a column with a direction.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>估值表排序状态栏文案。</summary>
public static class FundGuZhiBoardSortCopyPresenter
{
    public static string OrderDesc => UiMessages.Get("FundGuZhiBoardSortOrderDesc", "降序");
    public static string OrderAsc => UiMessages.Get("FundGuZhiBoardSortOrderAsc", "升序");
    public static string ColumnEstChangePct => UiMessages.Get("FundGuZhiBoardSortColumnEstChangePct", "估算涨幅");
    public static string ColumnDeviation => UiMessages.Get("FundGuZhiBoardSortColumnDeviation", "偏差");
    public static string ColumnUnknown => UiMessages.Get("FundGuZhiBoardSortColumnUnknown", "未知列");

    /// <summary>
    /// Column text fills {0} and direction fills {1}, so FormatStatus(ColumnDeviation, OrderAsc)
    /// places the deviation word before the ascending word.
    /// </summary>
    public static string FormatStatus(string columnText, string directionText) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("FundGuZhiBoardSortFormatStatus", "估值排序：{0} {1}"),
            columnText,
            directionText);
}
