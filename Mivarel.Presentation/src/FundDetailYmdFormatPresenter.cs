/*
 * Renders an eight-digit yyyymmdd integer as dashed ISO-style text using only integer arithmetic.
 */
namespace Mivarel.Presentation;

/// <summary>YYYYMMDD 日期格式化（与 Android FundDetailYmdFormatPresenter 对齐）。</summary>
public static class FundDetailYmdFormatPresenter
{
    public static string FormatIso(int yyyymmdd)
    {
        // There is no validation: the year is value/10000, the month is the middle two digits and
        // the day is the last two. Out-of-range parts such as month 13 are printed as they are.
        var year = yyyymmdd / 10_000;
        var month = yyyymmdd / 100 % 100;
        var day = yyyymmdd % 100;
        return $"{year:D4}-{month:D2}-{day:D2}";
    }
}
