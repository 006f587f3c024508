/*
 * Converts between DateTime, ISO "yyyy-MM-dd" text and YYYYMMDD integers, where the value is
 * year*10000 + month*100 + day. Several methods treat anything below 19000101 as no date, each
 * with its own fallback: today's date, null, empty, or "---". Format and TryToDateTime check the
 * calendar, while FormatIsoOrEmpty, FormatIsoOrDash and FormatYmdDigits only split the digits.
 */
using System.Globalization;

namespace Mivarel.Presentation;
using Mivarel.Application;
using Mivarel.Application.NavStore;

/// <summary>
/// Legacy overview trade day helpers for YYYYMMDD integers.
/// </summary>
public static class LegacyOverviewDatePresenter
{
    public static int ToYyyymmdd(DateTime date)
    {
        // Month and day each take two decimal digits, so decoding uses /10000 for the year, /100 %
        // 100 for the month and % 100 for the day.
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }

    public static int? TryParseYyyymmdd(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            // default for int? is null, so blank text and any non-ISO form both yield null.
            return default;
        }

        // ISO yyyy-MM-dd only.
        if (DateTime.TryParseExact(
            text.Trim(),
            "yyyy-MM-dd",
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out var isoDate))
        {
            return ToYyyymmdd(isoDate);
        }

        return default;
    }

    public static string Format(int yyyymmdd, DateTime? now = null)
    {
        if (yyyymmdd < 19000101)
        {
            // A missing date formats the supplied now, or the current local time, rather than
            // returning an empty string.
            return (now ?? DateTime.Now).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        var y = yyyymmdd / 10000;
        var m = yyyymmdd / 100 % 100;
        var d = yyyymmdd % 100;
        // An impossible date such as month 13 makes the DateTime constructor throw, and the raw
        // digits are returned instead.
        try
        {
            return new DateTime(y, m, d).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
        catch
        {
            return yyyymmdd.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static DateTime? TryToDateTime(int yyyymmdd)
    {
        // Same splitting as Format, but a below-threshold or impossible date yields null.
        if (yyyymmdd < 19000101)
        {
            return null;
        }

        var y = yyyymmdd / 10000;
        var m = yyyymmdd / 100 % 100;
        var d = yyyymmdd % 100;
        try
        {
            return new DateTime(y, m, d);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>ISO 8601 date from YYYYMMDD int; empty when below 19000101.</summary>
    public static string FormatIsoOrEmpty(int yyyymmdd)
    {
        // No calendar check is made, so a month of 13 is printed as given.
        if (yyyymmdd < 19000101)
        {
            return string.Empty;
        }

        var y = yyyymmdd / 10000;
        var m = yyyymmdd / 100 % 100;
        var d = yyyymmdd % 100;
        return string.Format(
            CultureInfo.InvariantCulture,
            "{0:0000}-{1:00}-{2:00}",
            y,
            m,
            d);
    }

    public static string FormatIsoOrDash(int? yyyymmdd)
    {
        // Null and values below 19000101 both show three dashes.
        if (yyyymmdd is null or < 19000101)
        {
            return "---";
        }

        var v = yyyymmdd.Value;
        return $"{v / 10000:D4}-{v / 100 % 100:D2}-{v % 100:D2}";
    }

    /// <summary>
    /// Shifts YYYYMMDD by whole days.
    /// Invalid input returns <paramref name="yyyymmdd"/> unchanged.
    /// </summary>
    public static int ShiftDays(int yyyymmdd, int days)
    {
        try
        {
            // Zero or out-of-range parts make the constructor throw (zero gives year 0), and a
            // shift past DateTime's range makes AddDays throw. Both are caught and return the
            // input unchanged. Valid shifts roll over months and years.
            var dt = new DateTime(yyyymmdd / 10000, yyyymmdd / 100 % 100, yyyymmdd % 100);
            dt = dt.AddDays(days);
            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }
        catch (ArgumentOutOfRangeException)
        {
            return yyyymmdd;
        }
    }

    /// <summary>Zero-padded YYYY-MM-DD from YYYYMMDD digits (no calendar validation).</summary>
    public static string FormatYmdDigits(int ymd)
    {
        // No threshold applies here, so 0 formats as "0000-00-00".
        return string.Format(
            CultureInfo.InvariantCulture,
            "{0:0000}-{1:00}-{2:00}",
            ymd / 10000,
            ymd / 100 % 100,
            ymd % 100);
    }
}
