/*
 * Computes chart indicator series (exponential averages, MACD, KDJ, RSI and Bollinger bands) as
 * arrays that line up index for index with the input closes or bars, with NaN where there is too
 * little history. MACD calls ComputeEma for its fast and slow lines and again for its signal line.
 * Bollinger takes its middle line from IndexMarketCandleMapper.ComputeSma. SliceSeries cuts a
 * window out of a full series, and FormatSubAxisValue turns a value into an axis label using the
 * format registered for a sub-indicator kind.
 */
using System.Globalization;

namespace Mivarel.Presentation;


public static class IndexMarketIndicatorEngine
{
    public static readonly int[] VolumeMaPeriods = [5, 10, 20];

  
    /// <summary>
    /// The result has the same length as the input. Entries are NaN until period values are
    /// available. The first valid entry is the simple mean of the last period values, and each
    /// later entry is prev + (x - prev) * 2/(period+1). Example with period 3 and values 1,2,3,4:
    /// NaN, NaN, 2, then 2 + (4-2)*0.5 = 3.
    /// </summary>
    public static double[] ComputeEma(IReadOnlyList<double> values, int period)
    {
        if (values.Count == 0 || period <= 0)
        {
            return Array.Empty<double>();
        }

        var result = new double[values.Count];
        var multiplier = 2.0 / (period + 1);
        var firstIndex = period - 1;
        var prev = double.NaN;

        for (var i = 0; i < values.Count; i++)
        {
            // A non-finite input yields NaN and clears prev, so the average restarts from a fresh
            // simple-mean seed once a full window of finite values follows.
            if (double.IsNaN(values[i]) || !double.IsFinite(values[i]))
            {
                result[i] = double.NaN;
                prev = double.NaN;
                continue;
            }

            if (i < firstIndex)
            {
                result[i] = double.NaN;
                continue;
            }

            if (i == firstIndex || double.IsNaN(prev))
            {
                // seed with simple average of the last `period` values
                if (i + 1 < period)
                {
                    result[i] = double.NaN;
                    continue;
                }

                var sum = 0.0;
                var ok = true;
                // The seed window must be entirely finite; otherwise this point stays NaN and
                // seeding is tried again at the next index.
                for (var j = i - period + 1; j <= i; j++)
                {
                    if (double.IsNaN(values[j]) || !double.IsFinite(values[j]))
                    {
                        ok = false;
                        break;
                    }

                    sum += values[j];
                }

                if (!ok)
                {
                    result[i] = double.NaN;
                    prev = double.NaN;
                }
                else
                {
                    prev = sum / period;
                    result[i] = prev;
                }

                continue;
            }

            prev = (values[i] - prev) * multiplier + prev;
            result[i] = prev;
        }

        return result;
    }

    public sealed record MacdSeries(double[] Dif, double[] Dea, double[] Histogram);

    public static MacdSeries ComputeMacd(
        IReadOnlyList<double> closes,
        int fastPeriod = 12,
        int slowPeriod = 26,
        int signalPeriod = 9)
    {
        if (closes.Count == 0)
        {
            return new MacdSeries(Array.Empty<double>(), Array.Empty<double>(), Array.Empty<double>());
        }

        var fast = ComputeEma(closes, fastPeriod);
        var slow = ComputeEma(closes, slowPeriod);
        var dif = new double[closes.Count];

        for (var i = 0; i < closes.Count; i++)
        {
            // DIF is defined only where both averages are; with the defaults the first value
            // appears at index slowPeriod-1.
            if (double.IsNaN(fast[i]) || double.IsNaN(slow[i]))
            {
                dif[i] = double.NaN;
                continue;
            }

            dif[i] = fast[i] - slow[i];
        }

        // Index 0 is NaN even when both averages exist there, which happens only when both periods
        // are 1.
        dif[0] = double.NaN;

        var dea = ComputeEma(dif, signalPeriod);
        var histogram = new double[closes.Count];

        for (var i = 0; i < closes.Count; i++)
        {
            if (double.IsNaN(dif[i]) || double.IsNaN(dea[i]))
            {
                histogram[i] = double.NaN;
                continue;
            }

            // The histogram is twice the DIF-DEA gap; for example, DIF 0.5 and DEA 0.3 give 0.4.
            histogram[i] = 2.0 * (dif[i] - dea[i]);
        }

        return new MacdSeries(dif, dea, histogram);
    }

    public sealed record KdjSeries(double[] K, double[] D, double[] J);

    /// <summary>
    /// KDJ using SMA recursions (K = SMA(RSV,m1), D = SMA(K,m2)), seed 50.
    /// </summary>
    public static KdjSeries ComputeKdj(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int period = 9,
        int kSmooth = 3,
        int dSmooth = 3)
    {
        if (bars.Count == 0)
        {
            return new KdjSeries(Array.Empty<double>(), Array.Empty<double>(), Array.Empty<double>());
        }

        var k = new double[bars.Count];
        var d = new double[bars.Count];
        var j = new double[bars.Count];
        const double seed = 50.0;
        // K and D start from 50, and the first valid point is at index period-1. Example with
        // kSmooth and dSmooth 3 and RSV 80: K = (2*50+80)/3 = 60, D = (2*50+60)/3 ≈ 53.33, J =
        // 3*60 - 2*53.33 ≈ 73.33.
        var prevK = seed;
        var prevD = seed;

        for (var i = 0; i < bars.Count; i++)
        {
            if (i + 1 < period)
            {
                k[i] = double.NaN;
                d[i] = double.NaN;
                j[i] = double.NaN;
                continue;
            }

            var windowStart = i - period + 1;
            var highestHigh = bars[windowStart].High;
            var lowestLow = bars[windowStart].Low;
            for (var w = windowStart + 1; w <= i; w++)
            {
                highestHigh = Math.Max(highestHigh, bars[w].High);
                lowestLow = Math.Min(lowestLow, bars[w].Low);
            }

            // A flat window, where the high equals the low, gives a neutral RSV of 50 instead of
            // dividing by zero.
            var rsv = highestHigh > lowestLow
                ? (bars[i].Close - lowestLow) / (highestHigh - lowestLow) * 100.0
                : 50.0;

            var nextK = ((kSmooth - 1) * prevK + rsv) / kSmooth;
            var nextD = ((dSmooth - 1) * prevD + nextK) / dSmooth;
            var nextJ = 3.0 * nextK - 2.0 * nextD;

            k[i] = nextK;
            d[i] = nextD;
            j[i] = nextJ;
            prevK = nextK;
            prevD = nextD;
        }

        return new KdjSeries(k, d, j);
    }

    /// <summary>
    /// Each value comes from the average gain and loss of the price changes. The first value is at
    /// index period and uses plain means of the first period changes; later values use the
    /// recursion avg = (avg*(period-1) + change)/period.
    /// </summary>
    public static double[] ComputeRsi(IReadOnlyList<double> closes, int period = 14)
    {
        if (closes.Count == 0 || period <= 0)
        {
            return Array.Empty<double>();
        }

        var result = new double[closes.Count];
        result[0] = double.NaN;
        var gain = 0.0;
        var loss = 0.0;

        for (var i = 1; i < closes.Count; i++)
        {
            var change = closes[i] - closes[i - 1];
            var up = change > 0 ? change : 0.0;
            var down = change < 0 ? -change : 0.0;

            if (i <= period)
            {
                gain += up;
                loss += down;
                if (i < period)
                {
                    result[i] = double.NaN;
                    continue;
                }

                // At i == period the accumulated sums become averages, and the smoothing branch
                // takes over from then on.
                gain /= period;
                loss /= period;
            }
            else
            {
                gain = (gain * (period - 1) + up) / period;
                loss = (loss * (period - 1) + down) / period;
            }

            // A near-zero average loss returns 100, which avoids dividing by zero; a flat series
            // therefore also reads 100.
            if (loss <= 1e-12)
            {
                result[i] = 100.0;
                continue;
            }

            var rs = gain / loss;
            result[i] = 100.0 - 100.0 / (1.0 + rs);
        }

        return result;
    }

    public sealed record BollSeries(double[] Upper, double[] Mid, double[] Lower);

    public static BollSeries ComputeBoll(IReadOnlyList<double> closes, int period = 20, double multiplier = 2.0)
    {
        if (closes.Count == 0 || period <= 0)
        {
            return new BollSeries(Array.Empty<double>(), Array.Empty<double>(), Array.Empty<double>());
        }

        var mid = IndexMarketCandleMapper.ComputeSma(closes, period);
        var upper = new double[closes.Count];
        var lower = new double[closes.Count];

        for (var i = 0; i < closes.Count; i++)
        {
            // Points without a full window are NaN in all three lines, including mid, which is
            // overwritten here.
            if (i + 1 < period || double.IsNaN(mid[i]))
            {
                upper[i] = lower[i] = double.NaN;
                mid[i] = double.NaN;
                continue;
            }

            var variance = 0.0;
            for (var j = i - period + 1; j <= i; j++)
            {
                var diff = closes[j] - mid[i];
                variance += diff * diff;
            }

            // This is the population deviation, divided by period. For closes 1,2,3 with period 3:
            // mid 2, variance 2/3, std ≈ 0.816, upper ≈ 3.63.
            var std = Math.Sqrt(variance / period);
            upper[i] = mid[i] + multiplier * std;
            lower[i] = mid[i] - multiplier * std;
        }

        return new BollSeries(upper, mid, lower);
    }

    public static double[] SliceSeries(IReadOnlyList<double> series, int start, int count)
    {
        if (series.Count == 0 || count <= 0)
        {
            return Array.Empty<double>();
        }

        // Start is clamped to [0, Count] and count shrinks to what remains. For example, with 5
        // items, start 3 and count 10 return 2 values; a start at the end returns an empty array.
        start = Math.Clamp(start, 0, series.Count);
        count = Math.Min(count, series.Count - start);
        var result = new double[count];
        for (var i = 0; i < count; i++)
        {
            result[i] = series[start + i];
        }

        return result;
    }

    /// <summary>
    /// Non-finite values give an empty label. Plain0 rounds to a whole number. Signed2 shows two
    /// decimals below a magnitude of 100, so -3.5 becomes "-3.50" and 150.4 becomes "150". Any
    /// other format uses the volume formatter.
    /// </summary>
    public static string FormatSubAxisValue(double value, IndexMarketSubIndicatorKind kind)
    {
        if (!double.IsFinite(value))
        {
            return string.Empty;
        }

        var info = IndexMarketSubIndicatorRegistry.Get(kind);
        return info.ValueFormat switch
        {
            IndexMarketSubValueFormat.Plain0 => value.ToString("0", CultureInfo.InvariantCulture),
            IndexMarketSubValueFormat.Signed2 => Math.Abs(value) >= 100.0 ? value.ToString("0", CultureInfo.InvariantCulture) : value.ToString("0.00", CultureInfo.InvariantCulture),
            _ => IndexMarketCrosshairPresenter.FormatVolume(value)
        };
    }
}
