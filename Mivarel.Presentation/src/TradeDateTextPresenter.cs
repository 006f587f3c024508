/*
 * Parses a trade-date string by trying an ISO yyyy-MM-dd prefix first, then an eight-digit
 * yyyyMMdd prefix, then general invariant parsing. It returns DateTime.MinValue when all three
 * fail.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Mivarel.Presentation;

public static class TradeDateTextPresenter
{
    public static DateTime Parse(string tradeDate)
    {
        var t = (tradeDate ?? string.Empty).Trim();
        // Only the first ten characters are parsed, so any trailing time text is ignored.
        if (t.Length >= 10 && t[4] == '-' &&
            DateTime.TryParseExact(t[..10], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var iso))
            return iso;
        if (t.Length >= 8 && t.Take(8).All(char.IsDigit) &&
            DateTime.TryParseExact(t[..8], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var compact))
            return compact;
        // Null or blank input reaches this step and returns MinValue.
        return DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out var general)
            ? general
            : DateTime.MinValue;
    }
}
