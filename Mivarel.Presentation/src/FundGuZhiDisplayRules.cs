/*
 * Holds the valuation board's rules for when an actual NAV may be shown, for change, day profit
 * and deviation percentages, and for turning values and header times into display strings. Each
 * calculation returns null when its inputs are missing or out of range. The formatters then show
 * NullDisplay for that null, so gaps reach the screen as a placeholder and never as an exception.
 */
using System.Globalization;
using System.Linq;

namespace Mivarel.Presentation;

public static class FundGuZhiDisplayRules
{
    public const string NullDisplay = "---";

    /// <summary>
    /// The actual NAV is shown only when its date is above 19000101 and equals the valuation date,
    /// so a zero or older date hides it.
    /// </summary>
    public static bool CanShowActual(int guzhiDateYyyymmdd, int? actualNavDateYyyymmdd)
    {
        return actualNavDateYyyymmdd.HasValue
               && actualNavDateYyyymmdd.Value > 19000101
               && actualNavDateYyyymmdd.Value == guzhiDateYyyymmdd;
    }

    public static bool CanCalcChangePercent(decimal? estimatedNav, decimal? refNav)
    {
        return estimatedNav is > 0m && refNav is > 0m;
    }

    public static decimal? TryCalcChangePercent(decimal? estimatedNav, decimal? refNav)
    {
        if (!CanCalcChangePercent(estimatedNav, refNav))
        {
            return null;
        }

        // Example: estimated 1.05 against reference 1.00 gives (0.05 × 100) / 1.00 = 5.000,
        // rounded to 3 places with Math.Round's default to-even midpoint rule.
        return Math.Round((estimatedNav!.Value - refNav!.Value) * 100m / refNav.Value, 3);
    }

    public static decimal? TryCalcDayPnL(decimal share, decimal? estimatedNav, decimal? refNav)
    {
        // Only the share is range-checked here, so zero or negative NAVs still give a result.
        if (share <= 0m || estimatedNav is null || refNav is null)
        {
            return null;
        }

        // Example: 1000 shares × (1.0523 − 1.0500) = 2.30.
        return Math.Round(share * (estimatedNav.Value - refNav.Value), 2);
    }

    public static decimal? TryCalcDeviationPercent(decimal? estimatedNav, decimal? actualNav)
    {
        if (estimatedNav is null || actualNav is null || actualNav.Value <= 0m)
        {
            return null;
        }

        // The deviation is measured against the actual NAV: estimated 1.02 against actual 1.00
        // gives 2.00.
        return Math.Round(
            (estimatedNav.Value - actualNav.Value) * 100m / actualNav.Value,
            2);
    }

    public static string FormatPercent(decimal? value)
    {
        // The "0.###" format drops trailing zeros, so 5.000 shows as "5%". The current culture
        // chooses the decimal separator.
        return value is null ? NullDisplay : value.Value.ToString("0.###") + "%";
    }

    public static string FormatDeviationPercent(decimal? value)
    {
        return value is null ? NullDisplay : value.Value.ToString("0.##") + "%";
    }

    public static string FormatBoardHeaderTime(string? hhmm)
    {
        if (string.IsNullOrWhiteSpace(hhmm))
        {
            return string.Empty;
        }

        // Every non-digit is stripped first, so "09:30:15" gives "093015", is cut to "0930" and is
        // shown as "09:30". Input with fewer than four digits is returned trimmed and unchanged.
        var digits = new string(hhmm.Where(char.IsDigit).ToArray());
        if (digits.Length < 4)
        {
            return hhmm.Trim();
        }

        if (digits.Length > 4)
        {
            digits = digits[..4];
        }

        return $"{digits[..2]}:{digits.Substring(2, 2)}";
    }

    public static string FormatOptional(decimal? value, string format)
    {
        return value is null
            ? NullDisplay
            : value.Value.ToString(format);
    }

    public static int? TryParseYyyymmdd(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        var digits = new string(text.Where(char.IsDigit).ToArray());
        // The first eight digits are read as yyyymmdd and must be above 19000101. Otherwise the
        // text is parsed as a date in the current culture and packed into the same integer form.
        if (digits.Length >= 8 && int.TryParse(digits.AsSpan(0, 8), NumberStyles.None, CultureInfo.InvariantCulture, out var yyyymmdd)
            && yyyymmdd > 19000101)
        {
            return yyyymmdd;
        }

        if (DateTime.TryParse(text, out var parsed))
        {
            return parsed.Year * 10000 + parsed.Month * 100 + parsed.Day;
        }

        return null;
    }
}
