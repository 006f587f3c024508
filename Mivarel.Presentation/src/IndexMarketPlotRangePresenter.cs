/*
 * Grows a nullable min/max price range one value at a time and maps prices to Y inside a plot of
 * given height. Non-finite or out-of-range inputs leave the range unchanged.
 */
namespace Mivarel.Presentation;

/// <summary>Y 轴 / 叠加层共用的价格 Y 映射。</summary>
public static class IndexMarketPlotRangePresenter
{
    public const double MinSpan = 1e-9d;

    public static void ExpandRange(
        ref double? min,
        ref double? max,
        IReadOnlyList<double> values,
        int index)
    {
        ArgumentNullException.ThrowIfNull(values);
        if (index < 0 || index >= values.Count)
        {
            return;
        }

        var v = values[index];
        if (!double.IsFinite(v))
        {
            return;
        }

        // A null on either side reseeds both ends with this value, so starting both at null makes
        // the first finite value the whole range.
        if (min is null || max is null)
        {
            min = v;
            max = v;
            return;
        }

        if (v < min)
        {
            min = v;
        }

        if (v > max)
        {
            max = v;
        }
    }

    public static void ExpandScalar(ref double? min, ref double? max, decimal? value)
    {
        if (value is null)
        {
            return;
        }

        var v = (double)value.Value;
        if (!double.IsFinite(v))
        {
            return;
        }

        if (min is null || max is null)
        {
            min = v;
            max = v;
            return;
        }

        if (v < min)
        {
            min = v;
        }

        if (v > max)
        {
            max = v;
        }
    }

    /// <summary>
    /// MinSpan keeps the divisor above zero when min equals max.
    /// </summary>
    public static double SafeSpan(double min, double max) => Math.Max(MinSpan, max - min);

    /// <summary>plot 区域内价格 → Y。</summary>
    public static double PriceToY(double price, double plotMin, double plotMax, double height)
    {
        var span = SafeSpan(plotMin, plotMax);
        // Y runs from height at plotMin to 0 at plotMax: with plotMin 100, plotMax 110 and height
        // 200, price 105 gives 100. Out-of-range prices clamp, and Math.Max keeps the upper bound
        // at least 0, which Math.Clamp requires.
        return Math.Clamp(height - (price - plotMin) / span * height, 0, Math.Max(0, height));
    }

    public static double MinPositiveExtent(double value) => Math.Max(1, value);
}
