/*
 * Works out the buy dates for a periodic-buy template. A first date comes from BeginDate and the
 * period type (month, week or day). It then advances by PeriodCount months, weeks or days. EndDate
 * is exclusive. EnumerateDueDates first shifts the start of the schedule to line up with the
 * fund's first NAV date, then collects every following date.
 */
namespace Mivarel.Application.Accounts;

public static class TimerBuyPeriodScheduler
{
    public static IReadOnlyList<int> EnumerateDueDates(TimerBuyCompareTemplate template, int firstNavDateYyyymmdd)
    {
        ArgumentNullException.ThrowIfNull(template);
        // A PeriodCount outside 1..30 gives an empty list instead of an exception.
        if (template.PeriodCount < TimerBuyCompareTemplateDefaults.PeriodCountMin ||
            template.PeriodCount > TimerBuyCompareTemplateDefaults.PeriodCountMax)
        {
            return Array.Empty<int>();
        }

        if (!TryGetFirstDealDateForFirstJz(template, firstNavDateYyyymmdd, out var firstDue))
        {
            return Array.Empty<int>();
        }

        var list = new List<int>();
        var current = firstDue;
        // Every step moves the date strictly later, so the loop ends once TryGetNextDealDate
        // reaches EndDate.
        while (true)
        {
            list.Add(current);
            if (!TryGetNextDealDate(template, current, out var next))
            {
                break;
            }

            current = next;
        }

        return list;
    }

    public static bool TryGetFirstDealDate(
        TimerBuyCompareTemplate template,
        out int firstDueYyyymmdd)
    {
        firstDueYyyymmdd = 0;
        var begin = TimerBuyCompareTemplateDefaults.FromYmd(template.BeginDateYyyymmdd);
        if (begin is null)
        {
            return false;
        }

        var cur = begin.Value;
        switch (template.PeriodType)
        {
            case TimerBuyPeriodType.Month:
                // For a monthly period, a start day past the target day moves to the next month.
                // Example: with PeriodDay 15, a start on the 20th gives the 15th of the next
                // month, and a start on the 10th gives the 15th of the same month.
                var targetMonthDay = Math.Clamp(template.PeriodDay, 1, 31);
                if (cur.Day > targetMonthDay)
                {
                    cur = cur.AddMonths(1);
                }

                cur = SetDayClamped(cur.Year, cur.Month, targetMonthDay);
                break;

            case TimerBuyPeriodType.Week:
                // The delta wraps by 7 to reach the next target weekday. Example: a Wednesday
                // start (index 2) with target 1 (Monday) gives 1-3=-2, then 5, which is the
                // following Monday.
                var targetWeekday = Math.Clamp(template.PeriodDay, 1, 5); // 1..5 mon..fri
                var currentWeekday = ToMondayZeroIndex(cur.DayOfWeek);   // 0..6 mon..sun
                var delta = targetWeekday - (currentWeekday + 1);
                if (delta < 0)
                {
                    delta += 7;
                }

                if (delta > 0)
                {
                    cur = cur.AddDays(delta);
                }

                break;

            // For a daily period, the first date is BeginDate itself.
            case TimerBuyPeriodType.Day:
                break;

            default:
                return false;
        }

        firstDueYyyymmdd = TimerBuyCompareTemplateDefaults.ToYmd(cur);
        // The out value is set even when the result is false, which happens when the first date is
        // not before EndDate.
        return firstDueYyyymmdd < template.EndDateYyyymmdd;
    }

    public static bool TryGetNextDealDate(
        TimerBuyCompareTemplate template,
        int currentDueYyyymmdd,
        out int nextDueYyyymmdd)
    {
        nextDueYyyymmdd = 0;
        var currentDate = TimerBuyCompareTemplateDefaults.FromYmd(currentDueYyyymmdd);
        if (currentDate is null)
        {
            return false;
        }

        var next = currentDate.Value;
        switch (template.PeriodType)
        {
            case TimerBuyPeriodType.Month:
                // PeriodDay is applied again at each step, so a clamped day recovers. With
                // PeriodDay 31 the dates run Jan 31, Feb 28, Mar 31; stepping from Feb 28 alone
                // would give Mar 28.
                next = AddMonthsKeepDay(next, template.PeriodCount, template.PeriodDay);
                break;

            case TimerBuyPeriodType.Week:
                // Adding whole weeks keeps the weekday from the first date.
                next = next.AddDays(template.PeriodCount * 7);
                break;

            case TimerBuyPeriodType.Day:
                next = next.AddDays(template.PeriodCount);
                break;

            default:
                return false;
        }

        nextDueYyyymmdd = TimerBuyCompareTemplateDefaults.ToYmd(next);
        return nextDueYyyymmdd < template.EndDateYyyymmdd;
    }

    /// <summary>
    /// Walks the schedule to the first NAV date. An exact match is returned as is. Otherwise it
    /// returns the scheduled date just before the NAV date, or the first scheduled date if none
    /// comes before. It returns false if the schedule ends before passing the NAV date. Example:
    /// monthly on day 1 with a first NAV on day 10 returns that month's day 1.
    /// </summary>
    public static bool TryGetFirstDealDateForFirstJz(
        TimerBuyCompareTemplate template,
        int firstNavDateYyyymmdd,
        out int firstDueYyyymmdd)
    {
        firstDueYyyymmdd = 0;
        if (!TryGetFirstDealDate(template, out var scheduled))
        {
            return false;
        }

        int? previous = null;
        while (true)
        {
            if (scheduled == firstNavDateYyyymmdd)
            {
                firstDueYyyymmdd = scheduled;
                return true;
            }

            if (scheduled > firstNavDateYyyymmdd)
            {
                firstDueYyyymmdd = previous ?? scheduled;
                return true;
            }

            previous = scheduled;
            if (!TryGetNextDealDate(template, scheduled, out var next))
            {
                return false;
            }

            scheduled = next;
        }
    }

    /// <summary>
    /// Maps DayOfWeek (Sunday=0) to a Monday-based index: Monday gives 0 and Sunday gives 6.
    /// </summary>
    private static int ToMondayZeroIndex(DayOfWeek dow) => (((int)dow) + 6) % 7;

    private static DateTime SetDayClamped(int year, int month, int day)
    {
        var maxDay = DateTime.DaysInMonth(year, month);
        return new DateTime(year, month, Math.Min(day, maxDay));
    }

    private static DateTime AddMonthsKeepDay(DateTime date, int months, int preferredDay)
    {
        var next = date.AddMonths(months);
        // A PeriodDay of zero or less falls back to the day of the current date.
        var d = preferredDay > 0 ? preferredDay : date.Day;
        return SetDayClamped(next.Year, next.Month, d);
    }
}
