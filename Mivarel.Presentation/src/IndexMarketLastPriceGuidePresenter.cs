/*
 * Maps the last price to a vertical position in the plot and pairs it with a two-decimal label and
 * an up, down or flat tone. TryMap returns false and a default geom when the inputs can't be
 * placed.
 */
namespace Mivarel.Presentation;

/// <summary>主图“现价参考线”几何与标签计算。</summary>
public static class IndexMarketLastPriceGuidePresenter
{
    public static bool TryMap(
        double last,
        double prevClose,
        double plotMin,
        double plotMax,
        double height,
        out IndexMarketLastPriceGuideGeom geom)
    {
        geom = default;
        // Each test is written negated, so a NaN input also fails it and the method returns false.
        if (!(last > 0) || !(height > 1) || !(plotMax > plotMin))
            return false;

        var span = Math.Max(1e-9, plotMax - plotMin);
        // Y grows downward. With plotMin 10, plotMax 20 and height 200, a last price of 15 maps to
        // 100 and 20 maps to 0. Prices outside the range are clamped to the nearest edge.
        var y = height - (last - plotMin) / span * height;
        y = Math.Clamp(y, 0, height);
        var tone = ResolveTone(last, prevClose);
        geom = new IndexMarketLastPriceGuideGeom(y, last.ToString("0.00"), tone);
        return true;
    }

    public static QuoteTickDirection ResolveTone(double last, double prevClose)
    {
        if (!(last > 0) || !(prevClose > 0))
            return QuoteTickDirection.Flat;
        var d = last - prevClose;
        if (d > 0.001)
            return QuoteTickDirection.Up;
        if (d < -0.001)
            return QuoteTickDirection.Down;
        return QuoteTickDirection.Flat;
    }
}

public readonly record struct IndexMarketLastPriceGuideGeom(double Y, string Label, QuoteTickDirection Tone);
