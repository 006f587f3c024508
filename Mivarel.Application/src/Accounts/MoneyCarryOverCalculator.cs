/*
 * Projects a share balance from an anchor date to a target date by multiplying daily growth
 * factors built from per-day yield values. Dates throughout are yyyymmdd integers. Parse turns
 * period and day-rule text into a MoneyCarryRule. ProjectShare keeps only the yields after the
 * anchor and up to the target, sorts them, and credits the growth either every day (daily rule) or
 * only on carry dates picked by ResolveCarryDates, at most one per calendar month. Growth gathered
 * after the last carry date is held back and never added to the result.
 */
using System;
using System.Collections.Generic;
namespace Mivarel.Application.Accounts;
public sealed record MoneyCarryRule(MoneyCarryPeriodKind Period, MoneyCarryDayKind DayKind, int? Day)
{
    public bool IsDaily => Period is MoneyCarryPeriodKind.Unknown or MoneyCarryPeriodKind.Daily;
    /// <summary>
    /// Unknown or null text falls back: an unknown period becomes Daily and an unknown day rule
    /// becomes None. Day is kept only for fixed_day with a positive value, so ("monthly",
    /// "fixed_day", 0) gives a null Day.
    /// </summary>
    public static MoneyCarryRule Parse(string? period, string? dayRule, int? day)
    {
        var p = (period ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "daily" => MoneyCarryPeriodKind.Daily,
            "monthly" => MoneyCarryPeriodKind.Monthly,
            "quarterly" => MoneyCarryPeriodKind.Quarterly,
            "yearly" => MoneyCarryPeriodKind.Yearly,
            _ => MoneyCarryPeriodKind.Unknown,
        };
        var d = (dayRule ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "first_workday" => MoneyCarryDayKind.MonthFirstTradingDay,
            "last_workday" => MoneyCarryDayKind.MonthLastTradingDay,
            "fixed_day" => MoneyCarryDayKind.MonthDayOnOrAfter,
            "deferred" => MoneyCarryDayKind.Deferred,
            "quarter_pay" => MoneyCarryDayKind.QuarterLastTradingDay,
            _ => MoneyCarryDayKind.None,
        };
        if (p == MoneyCarryPeriodKind.Unknown) p = MoneyCarryPeriodKind.Daily;
        var dd = d == MoneyCarryDayKind.MonthDayOnOrAfter && day is > 0 ? day : null;
        return new MoneyCarryRule(p, d, dd);
    }
}
public readonly record struct MoneyCarryDailyYield(int Ymd, double? Mwfsy, double? Qrnhsyl = null);
public readonly record struct MoneyCarryFetchRequest(string FundCode, int FromYmd, int ToYmd);
public static class MoneyCarryOverCalculator
{
    /// <summary>
    /// The value is read in ten-thousandths, so 1.5 gives 1.00015. Null, NaN, or values at or below
    /// -10000 (which would make the factor zero or negative) give 1, meaning no growth.
    /// </summary>
    public static double DailyGrowthFactor(double? mwfsy)
        => mwfsy is double value && !double.IsNaN(value) && !(value <= -10000d) ? 1d + value / 10000d : 1d;
    public static decimal ProjectShare(decimal anchorShare, int anchorYmd, int targetYmd, MoneyCarryRule rule, IReadOnlyList<MoneyCarryDailyYield>? yields)
    {
        // Any invalid input returns the anchor share unchanged.
        if (anchorShare <= 0m || anchorYmd <= 19000101 || targetYmd <= anchorYmd || yields is null || yields.Count == 0) return anchorShare;
        var ordered = new List<MoneyCarryDailyYield>(yields.Count);
        foreach (var item in yields)
            if (item.Ymd > anchorYmd && item.Ymd <= targetYmd) ordered.Add(item);
        if (ordered.Count == 0) return anchorShare;
        ordered.Sort((a, b) => a.Ymd.CompareTo(b.Ymd));
        // A null set means every day is a carry date, so each factor is credited at once.
        var carryDates = rule.IsDaily ? null : ResolveCarryDates(ordered, rule, anchorYmd, targetYmd);
        var rise = 1d;
        var pending = 1d;
        foreach (var item in ordered)
        {
            pending *= DailyGrowthFactor(item.Mwfsy);
            // Example: factors 1.0001 and 1.0002 with a carry date only on the second day give
            // rise = 1.00020002. Factors after the last carry date stay in pending and are
            // dropped.
            if (carryDates is null || carryDates.Contains(item.Ymd)) { rise *= pending; pending = 1d; }
        }
        var projected = (double)anchorShare * rise;
        // A non-finite or non-positive result falls back to the anchor share; otherwise the result
        // is rounded to 2 decimals, with midpoints rounded away from zero.
        return double.IsNaN(projected) || double.IsInfinity(projected) || projected <= 0d ? anchorShare : decimal.Round((decimal)projected, 2, MidpointRounding.AwayFromZero);
    }
    private static HashSet<int> ResolveCarryDates(IReadOnlyList<MoneyCarryDailyYield> ordered, MoneyCarryRule rule, int anchorYmd, int targetYmd)
    {
        // Dividing by 100 gives yyyymm, so 20240315 becomes 202403.
        var targetPeriod = targetYmd / 100; var endsNatural = IsNaturalMonthEnd(targetYmd); var result = new HashSet<int>();
        for (var start = 0; start < ordered.Count;)
        {
            // Relies on the sort: consecutive entries of the same month form the range
            // first..last.
            var period = ordered[start].Ymd / 100; var first = start; while (start < ordered.Count && ordered[start].Ymd / 100 == period) start++; var last = start - 1;
            // A month counts as closed unless it is the target month and the target is not the
            // calendar's last day. The end-of-month rules pick only closed months, so a month
            // still running at the target gets no carry date.
            var target = period % 100; var periodClosed = period != targetPeriod || endsNatural;
            int? pick = rule.DayKind switch
            {
                MoneyCarryDayKind.MonthFirstTradingDay => ordered[first].Ymd,
                MoneyCarryDayKind.MonthDayOnOrAfter => ResolveDayOnOrAfter(ordered, first, last, rule.Day),
                MoneyCarryDayKind.QuarterLastTradingDay => target is 3 or 6 or 9 or 12 && periodClosed ? ordered[last].Ymd : null,
                _ => periodClosed ? ordered[last].Ymd : null,
            };
            // The anchor's own month reached its first trading day (or its fixed day) on or before the anchor.
            if (period == anchorYmd / 100 && (rule.DayKind == MoneyCarryDayKind.MonthFirstTradingDay || rule.DayKind == MoneyCarryDayKind.MonthDayOnOrAfter && anchorYmd % 100 >= (rule.Day ?? 1))) pick = null;
            if (pick is > 0) result.Add(pick.Value);
        }
        return result;
    }
    /// <summary>
    /// Impossible date parts, such as month 13, make DateTime throw, and the date is then treated
    /// as not a month end.
    /// </summary>
    private static bool IsNaturalMonthEnd(int ymd) { try { var d = new DateTime(ymd / 10000, ymd / 100 % 100, ymd % 100); return d.Day == DateTime.DaysInMonth(d.Year, d.Month); } catch (ArgumentOutOfRangeException) { return false; } }
    private static int? ResolveDayOnOrAfter(IReadOnlyList<MoneyCarryDailyYield> ordered, int start, int last, int? day)
    {
        // Returns the first entry in the month whose day is on or after Day (default 1). With Day
        // 15 and entries on the 14th and 16th, it picks the 16th; it returns null if no entry
        // qualifies.
        var target = day is > 0 ? day.Value : 1;
        for (var i = start; i <= last; i++) if (ordered[i].Ymd % 100 >= target) return ordered[i].Ymd;
        return null;
    }
}
