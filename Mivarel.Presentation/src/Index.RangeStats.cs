/*
 * Summarizes a span of OHLC bars for a range-stats panel and formats its numbers. Compute clamps
 * the requested indices into the bar list, then scans the span once for extremes, sums and up,
 * down and flat counts. It derives change and amplitude from the first bar's open, falling back to
 * its previous close. The Format helpers use invariant culture and show "---" for non-finite
 * values, and titles and date labels come from the copy and crosshair presenters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// StartOpen holds the first bar's raw Open, even when the change base fell back to PrevClose.
/// </summary>
public sealed record IndexMarketRangeStats(
    string StartDate,
    string EndDate,
    string StartDateIso,
    string EndDateIso,
    double StartOpen,
    double EndClose,
    double High,
    double Low,
    double AveragePrice,
    double Change,
    double ChangePercent,
    double AmplitudePercent,
    double TotalVolume,
    double TotalAmount,
    int BarCount,
    int UpBars,
    int DownBars,
    int FlatBars);

public static class IndexMarketRangeStatsPresenter
{
    public static IndexMarketRangeStats? Compute(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int startGlobal,
        int endGlobal)
    {
        // Only an empty list yields null, since out-of-range indices are clamped rather than
        // rejected.
        if (allBars.Count == 0)
        {
            return null;
        }

        // Example: 10 bars with start 12 and end −3 give lo 0 and hi 9, the whole list.
        var lo = Math.Clamp(Math.Min(startGlobal, endGlobal), 0, allBars.Count - 1);
        var hi = Math.Clamp(Math.Max(startGlobal, endGlobal), lo, allBars.Count - 1);
        var first = allBars[lo];
        var last = allBars[hi];
        // These sentinels are always replaced, because the loop visits at least one bar.
        var high = double.MinValue;
        var low = double.MaxValue;
        var totalVolume = 0.0;
        var totalAmount = 0.0;
        var closeSum = 0.0;
        var upBars = 0;
        var downBars = 0;
        var flatBars = 0;
        var count = hi - lo + 1;
        for (var i = lo; i <= hi; i++)
        {
            var bar = allBars[i];
            high = Math.Max(high, bar.High);
            low = Math.Min(low, bar.Low);
            totalVolume += bar.Volume;
            totalAmount += bar.Amount;
            closeSum += bar.Close;
            // Each bar is classified by its own close against its own open, not against the
            // previous close.
            if (bar.Close > bar.Open)
            {
                upBars++;
            }
            else if (bar.Close < bar.Open)
            {
                downBars++;
            }
            else
            {
                flatBars++;
            }
        }

        // Example: open 100, last close 110, high 115 and low 95 give change 10, 10% and amplitude
        // 20%; a base of zero or less makes both percentages 0.
        var startOpen = first.Open > 0 ? first.Open : first.PrevClose;
        var endClose = last.Close;
        var change = endClose - startOpen;
        var changePct = startOpen > 0 ? change / startOpen * 100.0 : 0.0;
        var amplitudePct = startOpen > 0 ? (high - low) / startOpen * 100.0 : 0.0;
        // The average is the plain mean of the closes in the span.
        var averagePrice = count > 0 ? closeSum / count : double.NaN;
        return new IndexMarketRangeStats(
            StartDate: FormatTipDate(first.TradeDate),
            EndDate: FormatTipDate(last.TradeDate),
            StartDateIso: FormatIsoDate(first.TradeDate),
            EndDateIso: FormatIsoDate(last.TradeDate),
            StartOpen: first.Open,
            EndClose: last.Close,
            High: high,
            Low: low,
            AveragePrice: averagePrice,
            Change: change,
            ChangePercent: changePct,
            AmplitudePercent: amplitudePct,
            TotalVolume: totalVolume,
            TotalAmount: totalAmount,
            BarCount: count,
            UpBars: upBars,
            DownBars: downBars,
            FlatBars: flatBars);
    }

    public static string FormatTitle(string displayName, string code, IndexMarketPeriodKind periodKind)
    {
        // Any period other than weekly or monthly is labeled as daily.
        var period = periodKind switch
        {
            IndexMarketPeriodKind.Weekly => IndexMarketRangeStatsCopyPresenter.PeriodWeekly,
            IndexMarketPeriodKind.Monthly => IndexMarketRangeStatsCopyPresenter.PeriodMonthly,
            _ => IndexMarketRangeStatsCopyPresenter.PeriodDaily,
        };
        // A blank display name is replaced by the code, so the code then appears twice in the
        // title.
        return IndexMarketRangeStatsCopyPresenter.FormatTitle(
            string.IsNullOrWhiteSpace(displayName) ? code : displayName,
            code,
            period);
    }

    public static string FormatPrice(double value)
    {
        return double.IsFinite(value)
            ? value.ToString("0.00", CultureInfo.InvariantCulture)
            : "---";
    }

    public static string FormatSignedPrice(double value)
    {
        // The three format sections put an explicit sign on positives and negatives and none on
        // zero: 1.234 gives "+1.23", −0.5 gives "−0.50" and 0 gives "0.00".
        return double.IsFinite(value)
            ? value.ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture)
            : "---";
    }

    public static string FormatPercent(double value)
    {
        return double.IsFinite(value)
            ? value.ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture) + "%"
            : "---";
    }

    public static string FormatAmplitude(double value)
    {
        return double.IsFinite(value)
            ? value.ToString("0.00", CultureInfo.InvariantCulture) + "%"
            : "---";
    }

    public static string FormatAmount(double value, bool amountSuppressed)
    {
        // Suppression shows "---" whatever the value, including finite ones.
        return amountSuppressed
            ? "---"
            : IndexMarketCrosshairPresenter.FormatAmount(value);
    }

    private static string FormatTipDate(string? tradeDate) =>
        IndexMarketCrosshairPresenter.FormatTipDate(tradeDate);

    private static string FormatIsoDate(string? tradeDate)
    {
        var trimmed = (tradeDate ?? string.Empty).Trim();
        // Only the two dash positions are checked, and the first ten characters are returned
        // without validation.
        if (trimmed.Length >= 10 && trimmed[4] == '-' && trimmed[7] == '-')
        {
            return trimmed[..10];
        }

        // Other shapes are reduced to their digits, and the first eight are parsed as yyyyMMdd, so
        // separators and a trailing time of day are ignored.
        var digits = new string(trimmed.Where(char.IsDigit).ToArray());
        if (digits.Length >= 8 && DateTime.TryParseExact(
                digits.AsSpan(0, 8),
                "yyyyMMdd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var parsed))
        {
            return parsed.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Input that cannot be parsed comes back trimmed but otherwise unchanged.
        return trimmed;
    }
}
