/*
 * Parses and formats percentage text. Both parsers trim whitespace and trailing percent signs, use
 * invariant culture and return null on blank or unparsable input. TryParseDecimal also maps the
 * "---" placeholder that FormatOptional emits for null back to null.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>Returnovi / učinak tekstualni prikaz.</summary>
public static class PercentTextPresenter
{
    public static double? TryParse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        // TrimEnd strips every trailing sign, so "12.5%%" gives 12.5. Float style has no thousands
        // separator, so "12,5" fails and gives null.
        if (!double.TryParse(
                text.Trim().TrimEnd('%'),
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var value))
        {
            return null;
        }

        return value;
    }

    public static string FormatOptional(decimal? pct, int digits)
    {
        if (pct is null)
        {
            return "---";
        }

        // A negative digits value is treated as zero. With digits 2 the pattern is "0.00", so
        // 12.3456 becomes "12.35%".
        var pattern = "0." + new string('0', System.Math.Max(0, digits));
        return pct.Value.ToString(pattern) + "%";
    }

    public static decimal? TryParseDecimal(string? text)
    {
        // "---" anywhere in the text, not only alone, yields null.
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", System.StringComparison.Ordinal))
        {
            return null;
        }

        if (!decimal.TryParse(
                text.Trim().TrimEnd('%'),
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var value))
        {
            return null;
        }

        return value;
    }
}
