/*
 * Computes report periods as quarter-end dates. ResolveLatestQuarterEndOnOrBefore finds the last
 * quarter end not after a given day. BuildQuarterEndPeriods then walks back from it one quarter at
 * a time, formatting each date as yyyy-MM-dd.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>新桌面季报 Tab 报告期解析（与 Next `resolveQuarterEnd` / `availableReportPeriods.ts` 对齐）。</summary>
public static class FundSeasonReportPeriodPresenter
{
    /// <summary>
    /// 最近 <paramref name="count"/> 个季末日期，最新在前（形如 yyyy-MM-dd）。
    /// 与 Next `availableReportPeriods.ts` 对齐：取不晚于 <paramref name="asOf"/> 的最近季末，再往前排 <paramref name="count"/> 个。
    /// </summary>
    public static IReadOnlyList<string> BuildQuarterEndPeriods(DateTime asOf, int count)
    {
        if (count <= 0)
        {
            return [];
        }

        DateTime latest = ResolveLatestQuarterEndOnOrBefore(asOf);
        var ordered = new List<string>(count);
        DateTime cursor = latest;

        for (var i = 0; i < count; i++)
        {
            ordered.Add(cursor.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            // AddMonths keeps the day number when it can. Stepping back from a 30-day quarter-end
            // month therefore lands one day short of a 31-day month's end, so the date is rebuilt
            // on that month's last day.
            var prev = cursor.AddMonths(-3);
            cursor = new DateTime(prev.Year, prev.Month, DateTime.DaysInMonth(prev.Year, prev.Month));
        }

        return ordered;
    }

    public static DateTime ResolveLatestQuarterEndOnOrBefore(DateTime asOf)
    {
        var month = asOf.Month;
        var quarterEndMonth = month <= 3 ? 3 : month <= 6 ? 6 : month <= 9 ? 9 : 12;
        var candidate = new DateTime(asOf.Year, quarterEndMonth, DateTime.DaysInMonth(asOf.Year, quarterEndMonth));
        // Only the date parts are compared, so an asOf on a quarter's last day returns that day
        // whatever its time. Any earlier day in the quarter steps back to the previous quarter
        // end.
        if (candidate.Date <= asOf.Date)
        {
            return candidate;
        }

        var prev = candidate.AddMonths(-3);
        return new DateTime(prev.Year, prev.Month, DateTime.DaysInMonth(prev.Year, prev.Month));
    }
}
