/*
 * Turns a NavBoardRow's text fields into a dated chart point. The date comes from LatestDate, the
 * adjusted value from AccNav with LatestNav as fallback, and the unit value from LatestNav with
 * the adjusted value as fallback.
 */
using System.Globalization;
using Mivarel.Application;

namespace Mivarel.Presentation;

public readonly record struct FundDetailTrendHistoryPoint(DateTime Date, double AdjNav, double UnitNav);

public static class FundDetailTrendHistoryPointPresenter
{
    public static bool TryParseHistoryTrendValue(string? text, out double value)
    {
        value = 0;
        if (string.IsNullOrWhiteSpace(text))
            return false;

        // Strips the adjusted-NAV prefix and percent signs, then splits on spaces, tabs, slashes,
        // pipes and ASCII or full-width commas and semicolons; for example, "1.2345 / 1.1000"
        // yields 1.2345.
        var normalized = text.Replace(FundDetailPeerFundsCopyPresenter.AdjNavPrefix, string.Empty, StringComparison.Ordinal)
            .Replace("%", string.Empty, StringComparison.Ordinal)
            .Trim();
        var parts = normalized.Split(new[] { ' ', '\t', '/', '，', ',', '；', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var part in parts)
        {
            if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                continue;
            // Only the first token that parses counts: if it is zero or negative, the call fails
            // without trying later tokens.
            return value > 0;
        }

        return false;
    }

    public static bool TryParseLatestTradeDate(string? latestDateText, out DateTime date)
    {
        date = DateTime.Today;
        if (string.IsNullOrWhiteSpace(latestDateText))
            return false;

        if (DateTime.TryParse(latestDateText, CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces, out date))
            return true;

        // When the whole text is not a date, the tokens are tried in order and the first one that
        // parses wins.
        var parts = latestDateText.Split(new[] { ' ', '\t', '，', ',', '；', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var part in parts)
        {
            if (DateTime.TryParse(part, CultureInfo.InvariantCulture,
                    DateTimeStyles.AllowWhiteSpaces, out date))
                return true;
        }

        return false;
    }

    public static bool TryBuild(NavBoardRow row, out FundDetailTrendHistoryPoint point)
    {
        point = default;
        if (!TryParseLatestTradeDate(row.LatestDate, out var date))
            return false;

        // If AccNav has no positive value, both fields end up as LatestNav; if LatestNav has none,
        // the unit value copies the adjusted one.
        if (!TryParseHistoryTrendValue(row.AccNav, out var adjNav) && !TryParseHistoryTrendValue(row.LatestNav, out adjNav))
            return false;

        var unitNav = TryParseHistoryTrendValue(row.LatestNav, out var latestNav) ? latestNav : adjNav;
        point = new FundDetailTrendHistoryPoint(date, adjNav, unitNav);
        return true;
    }
}
