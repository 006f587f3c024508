/*
 * Date and premium arithmetic for listed funds, with trade days held as yyyymmdd integers and
 * 19000101 as the lowest valid value. It decides whether NAV columns may show, checks whether a
 * quote belongs to the current A-share session, parses and formats trade days, and computes the
 * premium of market price over NAV as a percent rounded to two decimals.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>场内基金溢价率计算（市价 / 单位净值）。</summary>
public static class ListedFundPremiumCalculator
{
    public static bool ShouldExposeOffExchangeNavColumns(
        int? quoteTradeDayYyyymmdd,
        int? navTradeDayYyyymmdd)
    {
        // Both days must be present, at least 19000101, and equal. A NAV from the previous trading
        // day next to today's quote therefore hides the columns.
        if (quoteTradeDayYyyymmdd is not { } quoteDay || quoteDay < 19000101)
        {
            return false;
        }

        if (navTradeDayYyyymmdd is not { } navDay || navDay < 19000101)
        {
            return false;
        }

        return quoteDay == navDay;
    }

    public static bool IsAsharesContinuousSession(
        DateTimeOffset nowLocal,
        int? quoteTradeDayYyyymmdd)
    {
        // Outside the session reported by IndexMarketSessionTimeline, the answer is always false,
        // whatever the quote day.
        if (!IndexMarketSessionTimeline.IsAshareSessionOpen(nowLocal.DateTime))
        {
            return false;
        }

        var expectedDay = nowLocal.Year * 10000 + nowLocal.Month * 100 + nowLocal.Day;
        // A valid quote day must match today's local date. Without one, the answer falls back to
        // whether today is a weekday.
        if (quoteTradeDayYyyymmdd is { } day && day >= 19000101)
        {
            return day == expectedDay;
        }

        return nowLocal.DayOfWeek is >= DayOfWeek.Monday and <= DayOfWeek.Friday;
    }

    /// <summary>解析行情 tradeDay（yyyyMMdd 或 yyyy-MM-dd）为 yyyyMMdd。</summary>
    public static int? TryParseTradeDayYyyymmdd(string? tradeDay)
    {
        if (string.IsNullOrWhiteSpace(tradeDay))
        {
            return null;
        }

        var text = tradeDay.Trim();
        // The dashed form needs exactly 10 characters with dashes at positions 4 and 7. The year,
        // month and day parts are parsed as integers with no range check, so a month of 13 still
        // yields a number.
        if (text.Length == 10 && text[4] == '-' && text[7] == '-'
            && int.TryParse(text.AsSpan(0, 4), out var year)
            && int.TryParse(text.AsSpan(5, 2), out var month)
            && int.TryParse(text.AsSpan(8, 2), out var day))
        {
            return year * 10000 + month * 100 + day;
        }

        // An 8-character numeric string is returned unchanged, without checking that it forms a
        // real date.
        if (text.Length == 8 && int.TryParse(text, out var compact))
        {
            return compact;
        }

        return null;
    }

    public static string FormatNavDate(int yyyymmdd)
    {
        if (yyyymmdd < 19000101)
        {
            return string.Empty;
        }

        // The integer is split by division: year = value / 10000, month = value / 100 % 100, day =
        // value % 100. Each part is then zero-padded to 4, 2 and 2 digits.
        var year = yyyymmdd / 10000;
        var month = yyyymmdd / 100 % 100;
        var day = yyyymmdd % 100;
        return $"{year:D4}-{month:D2}-{day:D2}";
    }

    public static decimal? TryComputePremiumPct(decimal marketPrice, decimal unitNav)
    {
        if (marketPrice <= 0m || unitNav <= 0m)
        {
            return null;
        }

        // Example: price 1.05 and NAV 1.00 give 5.00. Price 1.00125 and NAV 1 give 0.125, which
        // rounds away from zero to 0.13.
        return decimal.Round((marketPrice / unitNav - 1m) * 100m, 2, MidpointRounding.AwayFromZero);
    }
}
