/*
 * Turns a daily account equity curve into performance metrics. Build chains two base-100 indexes
 * through BuildIndexSeries, one for the whole account and one for the fund side only. From the
 * whole-account index it derives the time-weighted return and the drawdown. Annualized return,
 * volatility, Sharpe and Sortino come from the same index, but only once MinObservationDays index
 * steps exist. The fund index feeds only its own drawdown. An optional benchmark fetched for the
 * curve's first and last dates yields an excess return, and a metric that cannot be computed is
 * null rather than zero.
 */
namespace Mivarel.Application.Accounts;

/// <summary>Computes investment-performance metrics from a legacy account equity curve.</summary>
public static class AccountPerformanceAnalyzer
{
    /// <summary>
    /// Counted in index steps (index points minus one), so skipped leading rows and dropped
    /// near-zero rows do not count toward it.
    /// </summary>
    public const int MinObservationDays = 60;

    /// <summary>Default risk-free rate, in percent.</summary>
    public const decimal DefaultRiskFreeRatePct = 1.5m;

    public static AccountPerformanceSnapshot? Build(
        IReadOnlyList<LegacyAccountEquityPoint> curve,
        decimal riskFreeRatePct = DefaultRiskFreeRatePct,
        IAccountBenchmarkProvider? benchmarkProvider = null)
    {
        // A null result means no snapshot at all, which is different from a snapshot whose
        // individual metrics are null.
        if (curve is null || curve.Count < 2) return null;

        var indexSeries = BuildIndexSeries(curve, false).Select(p => p.Index).ToList();
        var fundIndex = BuildIndexSeries(curve, true).Select(p => p.Index).ToList();

        decimal? accountDd = ComputeDrawdownPct(indexSeries);
        decimal? fundDd = ComputeDrawdownPct(fundIndex);

        // Final index minus the base of 100; e.g. a final index of 112.345 gives 12.35, because
        // midpoints round away from zero.
        decimal? twr = indexSeries.Count < 2 ? null : Math.Round(indexSeries[^1] - 100m, 2, MidpointRounding.AwayFromZero);
        // Max guards the case where no row was positive and the index series is empty.
        var observationDays = Math.Max(0, indexSeries.Count - 1);
        var isSufficient = observationDays >= MinObservationDays;

        decimal? annualized = isSufficient && twr is not null ? Annualize(twr.Value, observationDays) : null;
        decimal? volatility = isSufficient ? ComputeAnnualizedVolatilityPct(indexSeries) : null;
        // Requires positive volatility to avoid dividing by zero; e.g. annualized 10, risk-free
        // 1.5 and volatility 17 give (10 - 1.5) / 17 = 0.5.
        decimal? sharpe = annualized is not null && volatility is not null && volatility > 0m
            ? Math.Round((annualized.Value - riskFreeRatePct) / volatility.Value, 2, MidpointRounding.AwayFromZero)
            : null;
        // Sortino is non-null only when annualized is, so it inherits the sufficiency check.
        decimal? sortino = annualized is null ? null : ComputeSortino(indexSeries, annualized.Value, riskFreeRatePct);

        // Benchmark excess-return. Absent or under-covering benchmark degrades
        // gracefully to BenchmarkAvailable=false with null excess return.
        var benchmarkAvailable = false;
        decimal? excessReturnPct = null;
        string? benchmarkName = null;
        if (benchmarkProvider is not null)
        {
            var startDate = curve[0].StatDate;
            var endDate = curve[^1].StatDate;
            var benchmark = benchmarkProvider.TryGetSeries(startDate, endDate);
            if (benchmark?.Points is { Count: >= 2 })
            {
                // A plain difference of the last and first index values, not a ratio; e.g. 100 to
                // 108.5 gives 8.5.
                var benchmarkTwr = Math.Round(
                    benchmark.Points[^1].IndexValue - benchmark.Points[0].IndexValue,
                    2,
                    MidpointRounding.AwayFromZero);
                // Marked available even when TWR is null; the excess return then stays null.
                benchmarkAvailable = true;
                benchmarkName = benchmark.Name;
                if (twr is not null)
                    excessReturnPct = Math.Round(twr.Value - benchmarkTwr, 2, MidpointRounding.AwayFromZero);
            }
        }

        return new AccountPerformanceSnapshot(
            twr,
            annualized,
            volatility,
            sharpe,
            sortino,
            accountDd,
            fundDd,
            observationDays,
            isSufficient,
            "TWR-daily-end-flow",
            benchmarkAvailable,
            excessReturnPct,
            benchmarkName);
    }

    /// <summary>
    /// Chained daily index (base 100). The first positive row seeds the index with its value only; each
    /// subsequent row compounds (value - flow - prev) / prev. fundSide picks the fund-only
    /// chain (fund market value + net fund flow); otherwise the whole-account chain (total asset + net external flow).
    /// </summary>
    public static IReadOnlyList<AccountEquityIndexPoint> BuildIndexSeries(
        IReadOnlyList<LegacyAccountEquityPoint> curve,
        bool fundSide,
        Func<LegacyAccountEquityPoint, decimal>? valueSelector = null,
        Func<LegacyAccountEquityPoint, decimal>? flowSelector = null)
    {
        // Explicit selectors override the fundSide defaults, so fundSide matters only for
        // whichever selector is omitted.
        valueSelector ??= fundSide ? p => p.FundMarketValue : p => p.TotalAsset;
        flowSelector  ??= fundSide ? p => p.NetFundFlow : p => p.NetExternalFlow;

        var result = new List<AccountEquityIndexPoint>(curve.Count);
        decimal index = 100m;
        decimal prevValue = 0m;
        var seeded = false;
        for (var i = 0; i < curve.Count; i++)
        {
            var value = valueSelector(curve[i]);
            if (!seeded)
            {
                // Skip leading non-positive rows: a zero prevValue would pin the index at 100.
                if (value <= 0m) continue;
                seeded = true;
                prevValue = value;
                result.Add(new AccountEquityIndexPoint(curve[i].StatDate, index));
                continue;
            }
            // When the previous value is a cent or less, this row adds no index point, but
            // prevValue still moves on, so the next return is measured against this row.
            if (prevValue > 0.01m)
            {
                // Flow is removed before the return is computed; e.g. prev 1000, value 1100 and
                // flow 50 give 0.05, taking the index from 100 to 105.
                var ret = (value - flowSelector(curve[i]) - prevValue) / prevValue;
                // A loss beyond -100% clamps the factor to zero, and the index then stays at 0 for
                // every later row because it only multiplies.
                index *= Math.Max(0m, 1m + ret);
                result.Add(new AccountEquityIndexPoint(curve[i].StatDate, index));
            }
            prevValue = value;
        }
        return result;
    }

    /// <summary>Max peak-to-trough drawdown percent from a chained-index series.</summary>
    private static decimal? ComputeDrawdownPct(IReadOnlyList<decimal> values)
    {
        if (values.Count < 2) return null;
        // Starting at MinValue lets the first value always become the peak.
        decimal peak = decimal.MinValue;
        decimal maxDrawdown = 0m;
        var hasPositivePeak = false;
        foreach (var value in values)
        {
            if (value > peak) peak = value;
            // A non-positive peak would divide by zero or invert the sign, so it is skipped; an
            // all-zero series returns null.
            if (peak <= 0m) continue;
            hasPositivePeak = true;
            // E.g. a peak of 120 and a value of 90 give 25, clamped to the range 0 to 100.
            var drawdown = Math.Min(100m, Math.Max(0m, (peak - value) * 100m / peak));
            if (drawdown > maxDrawdown) maxDrawdown = drawdown;
        }
        return hasPositivePeak ? Math.Round(maxDrawdown, 2, MidpointRounding.AwayFromZero) : null;
    }

    private static decimal Annualize(decimal cumulativePct, int observations)
    {
        if (observations <= 0) return cumulativePct;
        // A negative base raised to a fractional power gives NaN in Math.Pow, and casting NaN to
        // decimal throws.
        if (1m + cumulativePct / 100m <= 0m) return cumulativePct; // fully wiped out; annualizing is meaningless
        // Scales to 252 trading days; e.g. 10 percent over 126 observations gives 1.1^2 - 1 = 21.
        var annualized = (decimal)(Math.Pow((double)(1m + cumulativePct / 100m), 252d / observations) - 1d) * 100m;
        return Math.Round(annualized, 2, MidpointRounding.AwayFromZero);
    }

    private static decimal? ComputeAnnualizedVolatilityPct(IReadOnlyList<decimal> index)
    {
        if (index.Count < 3) return null; // need ≥ 2 daily returns for a sample stdev
        var dailyReturns = new List<decimal>(index.Count - 1);
        for (var i = 1; i < index.Count; i++)
        {
            // Steps out of a zero index, after a wipe-out clamp, are skipped instead of dividing
            // by zero.
            if (index[i - 1] <= 0m) continue;
            dailyReturns.Add(index[i] / index[i - 1] - 1m);
        }
        if (dailyReturns.Count < 2) return null;

        var mean = dailyReturns.Average();
        var sumSq = dailyReturns.Sum(r => (r - mean) * (r - mean));
        // Sample standard deviation, dividing by n - 1.
        var dailyStd = (decimal)Math.Sqrt((double)(sumSq / (dailyReturns.Count - 1)));
        // E.g. a daily standard deviation of 0.01 gives about 15.87 percent.
        var annual = dailyStd * (decimal)Math.Sqrt(252d) * 100m;
        return Math.Round(annual, 2, MidpointRounding.AwayFromZero);
    }

    private static decimal? ComputeSortino(IReadOnlyList<decimal> index, decimal annualizedPct, decimal riskFreeRatePct)
    {
        // There is no count guard here; callers reach this only with annualized set, which implies
        // at least MinObservationDays steps.
        var dailyReturns = new List<decimal>(index.Count - 1);
        for (var i = 1; i < index.Count; i++)
        {
            if (index[i - 1] <= 0m) continue;
            dailyReturns.Add(index[i] / index[i - 1] - 1m);
        }

        var negatives = dailyReturns.Where(r => r < 0m).ToList();
        if (negatives.Count == 0) return null; // no downside deviation, Sortino undefined

        // Root mean square of the negative returns alone, divided by their count rather than by
        // all returns, then annualized to percent like volatility.
        var downsideDailyStd = (decimal)Math.Sqrt((double)negatives.Sum(r => r * r) / negatives.Count)
                              * (decimal)Math.Sqrt(252d)
                              * 100m;
        if (downsideDailyStd <= 0m) return null;

        var sortino = (annualizedPct - riskFreeRatePct) / downsideDailyStd;
        return Math.Round(sortino, 2, MidpointRounding.AwayFromZero);
    }
}

/// <summary>
/// Null members mark unavailable metrics, and ObservationDays with IsSufficient explain why the
/// annualized ones are missing.
/// </summary>
public sealed record AccountPerformanceSnapshot(
    decimal? TwrPct,
    decimal? AnnualizedTwrPct,
    decimal? AnnualizedVolatilityPct,
    decimal? SharpeRatio,
    decimal? SortinoRatio,
    decimal? AccountMaxDrawdownPct,
    decimal? FundMaxDrawdownPct,
    int ObservationDays,
    bool IsSufficient,
    string Method,
    bool BenchmarkAvailable = false,
    decimal? ExcessReturnPct = null,
    string? BenchmarkName = null);

/// <summary>One holding-period comparison row.</summary>
public sealed record AccountHoldingPeriodCmpItem(
    decimal? Profit,
    decimal? AssetReturnPct,
    decimal? MarketReturnPct);
