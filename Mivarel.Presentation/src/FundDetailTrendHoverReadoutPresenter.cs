/*
 * Turns a hovered chart index into the text for the trend hover readout and for the crosshair axis
 * tag. BuildHistoryNavReadout has three layouts. Money funds in percent mode show the raw value
 * with '%'. Other funds in percent mode show MfcFundTrendChartRenderer.ToPercentRatio(accNav,
 * benchmarkNav) scaled by 100. Plain mode shows the accumulated value with four decimals. The last
 * two layouts add a signed day-over-day change of the unit series and a tone for it. An
 * out-of-range index or an empty value list yields '---' placeholders rather than an exception.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundDetailTrendHoverReadoutPresenter
{
    /// <summary>
    /// The three labels only forward to the copy presenter, so the readout and any other caller
    /// show the same wording.
    /// </summary>
    public static string HistoryNavLabel => FundDetailTrendHoverReadoutCopyPresenter.HistoryNav;

    public static string PercentNavLabel => FundDetailTrendHoverReadoutCopyPresenter.PercentNav;

    public static string MoneyNavLabel => FundDetailTrendHoverReadoutCopyPresenter.MoneyNav;

    public static FundDetailTrendHoverReadout BuildHistoryNavReadout(
        int index,
        IReadOnlyList<DateTime> dates,
        IReadOnlyList<double> accNavValues,
        IReadOnlyList<double> unitNavValues,
        bool percentMode,
        double benchmarkNav,
        bool isMoney = false)
    {
        // Only dates has to cover the index. accNavValues may be shorter, and the lookups below
        // fall back to a default instead of throwing.
        if (index < 0 || index >= dates.Count || accNavValues.Count == 0)
        {
            return EmptyReadout();
        }

        var date = dates[index].Date;
        // Example: dates has 5 entries, accNavValues has 3, index is 4, so accNav becomes 0.
        var accNav = index < accNavValues.Count ? accNavValues[index] : 0;
        // Money funds in percent mode print the stored value as it is, with '%' appended and no
        // change column.
        if (percentMode && isMoney)
        {
            return new FundDetailTrendHoverReadout(
                DateText: date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                NavLabel: MoneyNavLabel,
                NavText: accNav.ToString("0.0000", CultureInfo.InvariantCulture) + "%",
                ChangeText: "---",
                ChangeTone: FundDetailTrendHoverChangeTone.None);
        }

        // The unit series drives the daily change only when its length matches accNavValues one to
        // one. For example, lengths 10 and 9 make the accumulated values stand in.
        var unitSeries = unitNavValues is { Count: > 0 } && unitNavValues.Count == accNavValues.Count ? unitNavValues : accNavValues;
        var unitNav = index < unitSeries.Count ? unitSeries[index] : accNav;
        // At index 0 the previous value equals the current one, so dailyPct is 0. The change
        // column still shows '---' because of the index > 0 checks below.
        var prevUnitNav = index > 0 && index - 1 < unitSeries.Count ? unitSeries[index - 1] : unitNav;
        var dailyPct = ComputeDailyPct(unitNav, prevUnitNav);

        if (percentMode)
        {
            var displayPctValue = MfcFundTrendChartRenderer.ToPercentRatio(accNav, benchmarkNav) * 100d;
            return new FundDetailTrendHoverReadout(
                DateText: date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                NavLabel: PercentNavLabel,
                NavText: FormatSignedPercent(displayPctValue),
                ChangeText: index > 0 ? FormatSignedPercent(dailyPct) : "---",
                ChangeTone: ResolveChangeTone(index > 0 ? dailyPct : 0, index > 0));
        }

        return new FundDetailTrendHoverReadout(
            DateText: date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            NavLabel: HistoryNavLabel,
            NavText: accNav.ToString("0.0000", CultureInfo.InvariantCulture),
            ChangeText: index > 0 ? FormatSignedPercent(dailyPct) : "---",
            ChangeTone: ResolveChangeTone(index > 0 ? dailyPct : 0, index > 0));
    }

    /// <summary>
    /// Uses the same index and mode rules as the readout but returns only the value. Money and
    /// percent values use two decimals here, against four in the readout.
    /// </summary>
    public static string FormatCrosshairAxisValue(
        int index,
        IReadOnlyList<double> accNavValues,
        bool percentMode,
        double benchmarkNav,
        bool isMoney = false)
    {
        if (index < 0 || index >= accNavValues.Count)
        {
            return "---";
        }

        var accNav = accNavValues[index];
        if (percentMode)
        {
            if (isMoney)
            {
                return accNav.ToString("0.00", CultureInfo.InvariantCulture) + "%";
            }
            var pct = MfcFundTrendChartRenderer.ToPercentRatio(accNav, benchmarkNav) * 100d;
            return pct.ToString("0.00", CultureInfo.InvariantCulture) + "%";
        }

        return accNav.ToString("0.0000", CultureInfo.InvariantCulture);
    }

    private static FundDetailTrendHoverReadout EmptyReadout()
    {
        return new FundDetailTrendHoverReadout(
            DateText: "---",
            NavLabel: HistoryNavLabel,
            NavText: "---",
            ChangeText: "---",
            ChangeTone: FundDetailTrendHoverChangeTone.None);
    }

    private static double ComputeDailyPct(double nav, double prevNav)
    {
        // A previous value within 1e-6 of zero reports no change instead of dividing by almost
        // nothing. Example: nav 1.05 and prevNav 1.00 give (0.05 / 1.00) * 100 = 5.0.
        if (Math.Abs(prevNav) < 1e-6)
        {
            return 0;
        }

        return (nav - prevNav) / prevNav * 100.0;
    }

    private static string FormatSignedPercent(double pct)
    {
        // The three-section format forces an explicit plus sign: 5 gives "+5.00%", -1.234 gives
        // "-1.23%" and 0 gives "0.00%".
        return pct.ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture) + "%";
    }

    private static FundDetailTrendHoverChangeTone ResolveChangeTone(double pct, bool hasPrevious)
    {
        if (!hasPrevious)
        {
            return FundDetailTrendHoverChangeTone.None;
        }

        // Moves within ±0.0001 percentage points count as Flat, so 0.00005 is Flat and 0.0002 is
        // Up.
        if (pct > 0.0001)
        {
            return FundDetailTrendHoverChangeTone.Up;
        }

        return pct < -0.0001
            ? FundDetailTrendHoverChangeTone.Down
            : FundDetailTrendHoverChangeTone.Flat;
    }
}
