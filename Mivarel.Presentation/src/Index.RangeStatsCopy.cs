/*
 * Supplies localized labels for the range-stats panel: three period names and a title format, each
 * fetched by key through UiMessages.Get with Chinese fallback text.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketRangeStatsCopyPresenter
{
    public static string PeriodWeekly => UiMessages.Get("IndexMarketRangeStatsPeriodWeekly", "周K");

    public static string PeriodMonthly => UiMessages.Get("IndexMarketRangeStatsPeriodMonthly", "月K");

    public static string PeriodDaily => UiMessages.Get("IndexMarketRangeStatsPeriodDaily", "日K");

    /// <summary>
    /// The placeholders take the name, code and period in that order.
    /// </summary>
    public static string FormatTitle(string name, string code, string period) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketRangeStatsFormatTitle", "{0} {1} {2}区间统计"),
            name,
            code,
            period);
}
