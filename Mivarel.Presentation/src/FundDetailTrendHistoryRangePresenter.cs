/*
 * Picks the start of a fund's history range: the compact yyyymmdd setup value if it is a real date
 * from 1990 on, otherwise the setup text, otherwise 1990-01-01. The same result is also offered as
 * a yyyymmdd integer.
 */
namespace Mivarel.Presentation;

/// <summary>Default history range start anchored on the fund's establish date (yyyyMMdd).</summary>
public static class FundDetailTrendHistoryRangePresenter
{
    private static readonly DateTime DefaultEarliest = new(1990, 1, 1);

    public static DateTime ResolveFromDate(string? setupDateText, int? setupDateYyyymmdd)
    {
        if (TryParseYyyymmdd(setupDateYyyymmdd, out var compact))
            return compact.Date;

        // A "---" placeholder is skipped. The text is parsed with the current culture and, unlike
        // the compact value, is not floored at 1990.
        if (!string.IsNullOrWhiteSpace(setupDateText)
            && !string.Equals(setupDateText.Trim(), "---", StringComparison.Ordinal)
            && DateTime.TryParse(setupDateText.Trim(), out var legacy))
            return legacy.Date;

        return DefaultEarliest;
    }

    public static int ResolveFromTradeDateInt(string? setupDateText, int? setupDateYyyymmdd)
    {
        var date = ResolveFromDate(setupDateText, setupDateYyyymmdd);
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }

    internal static bool TryParseYyyymmdd(int? yyyymmdd, out DateTime date)
    {
        date = default;
        if (yyyymmdd is not { } value || value < 19900101)
            return false;

        var year = value / 10000;
        var month = value / 100 % 100;
        var day = value % 100;
        // The coarse month and day check rejects values like 20231305; dates such as 20230431 pass
        // it and are caught by the constructor instead.
        if (month < 1 || month > 12 || day < 1 || day > 31)
            return false;

        try
        {
            date = new DateTime(year, month, day);
            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }
}
