/*
 * Builds the default buy-compare template and converts between DateTime and packed YYYYMMDD
 * integers. The defaults give a monthly buy on day 1, one period per step, front-end fees of 0.5
 * percent, 1000 per buy and cash dividends. FromYmd accepts out-of-range days where it can.
 */
namespace Mivarel.Application.Accounts;

/// <summary>新建模板默认值与日期 YYYYMMDD 转换（与 Legacy 建数一致）。</summary>
public static class TimerBuyCompareTemplateDefaults
{
    public const short PeriodCountMin = 1;
    public const short PeriodCountMax = 30;

    /// <summary>开始日：今天往前 1 年；结束日：今天往后 2 年（与 Legacy 一致）。</summary>
    public static TimerBuyCompareTemplate CreateDefault(DateTime? today = null)
    {
        // Taking .Date drops any time of day. AddYears moves a Feb 29 start to Feb 28 in a
        // non-leap year.
        var t = (today ?? DateTime.Today).Date;
        var begin = t.AddYears(-1);
        var end = t.AddYears(2);
        return new TimerBuyCompareTemplate(
            BeginDateYyyymmdd: ToYmd(begin),
            EndDateYyyymmdd: ToYmd(end),
            PeriodCount: PeriodCountMin,
            PeriodType: TimerBuyPeriodType.Month,
            PeriodDay: 1,
            FeeFrontBack: TimerBuyFeeFrontBack.FrontEnd,
            FeeRateMode: TimerBuyFeeRateMode.Percent,
            BuyFeeRate: 0.5m,
            BuyMoney: 1000m,
            DividendWay: TimerBuyDividendWay.Cash,
            CycleWhen50RelativeMinute: null,
            RedFeeRate: 0.5m,
            RedeemShare: null);
    }

    /// <summary>
    /// Packs the date into year*10000+month*100+day, so comparing the integers follows date order.
    /// </summary>
    public static int ToYmd(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;

    public static DateTime? FromYmd(int ymd)
    {
        // Zero, negative values and anything before year 1900 give null.
        if (ymd < 19000101)
        {
            return null;
        }

        var year = ymd / 10000;
        var month = (ymd / 100) % 100;
        var day = ymd % 100;
        // Month 0 or 13 and up, or day 0, give null. A day past the month's length is clamped
        // instead: day 31 in a 30-day month becomes 30.
        if (month is < 1 or > 12 || day < 1)
        {
            return null;
        }

        var dim = DateTime.DaysInMonth(year, month);
        if (day > dim)
        {
            day = dim;
        }

        return new DateTime(year, month, day);
    }
}
