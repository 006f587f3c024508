/*
 * Positions a floating readout panel inside a chart layer. ResolveClampBounds turns the layer and
 * panel sizes into an allowed range for the panel's top-left corner. IsPrefsInLayer checks whether
 * a saved position still fits that range, ResolveDefaultTop picks a starting Y, and ClampPoint
 * pulls any point back inside. The bounds are computed first and then passed to the other methods.
 */
namespace Mivarel.Presentation;

public static class IndexMarketQuantReadoutLayoutPresenter
{
    public const double EdgePadX = 4;
    public const double EdgePadY = 8;
    public const double PrefsTolerance = 2;
    public const double DailyDefaultTop = 28;

    public readonly record struct ClampBounds(double MinX, double MaxX, double MinY, double MaxY);

    public static ClampBounds ResolveClampBounds(double layerW, double layerH, double flyW, double flyH)
    {
        var minX = EdgePadX;
        // Panel width is capped at the layer width, and Max keeps MaxX no smaller than MinX; e.g.
        // layer 100, panel 120 gives 100 - 100 - 4 = -4, so MaxX becomes 4.
        var maxX = Math.Max(minX, layerW - Math.Min(flyW, layerW) - EdgePadX);
        var minY = EdgePadY;
        var maxY = Math.Max(minY, layerH - Math.Min(flyH, layerH) - EdgePadY);
        return new ClampBounds(minX, maxX, minY, maxY);
    }

    public static bool IsPrefsInLayer(double x, double y, in ClampBounds bounds)
    {
        // NaN or infinite coordinates never count as inside.
        if (!double.IsFinite(x) || !double.IsFinite(y))
            return false;

        // Accepts positions up to 2 units outside the clamp range on every side.
        return x >= bounds.MinX - PrefsTolerance
               && x <= bounds.MaxX + PrefsTolerance
               && y >= bounds.MinY - PrefsTolerance
               && y <= bounds.MaxY + PrefsTolerance;
    }

    /// <summary>
    /// 分钟图：现价落在图层上半区 → 浮层在底部；落在下半区 → 浮层在顶部。
    /// 其它情况默认靠上。
    /// </summary>
    public static double ResolveDefaultTop(
        bool isMinuteChart,
        double layerH,
        double minY,
        double maxY,
        double? lastPrice,
        double plotMin,
        double plotMax)
    {
        if (isMinuteChart && lastPrice is { } px && plotMax > plotMin && layerH > EdgePadY)
        {
            // Maps price to a Y with plotMax at 0 and plotMin at layerH; e.g. plotMin 10, plotMax
            // 20, price 18, layerH 200 gives 200 - 0.8 * 200 = 40, which is in the upper half, so
            // the panel goes to maxY.
            var yAtPrice = layerH - (px - plotMin) / Math.Max(1e-9, plotMax - plotMin) * layerH;
            return Math.Clamp(yAtPrice < layerH * 0.5 ? maxY : minY, minY, maxY);
        }

        // Otherwise the top is 28 unless MaxY is lower, and the clamp keeps it within [minY,
        // maxY].
        return Math.Clamp(Math.Min(DailyDefaultTop, maxY), minY, maxY);
    }

    public static (double X, double Y) ClampPoint(double x, double y, in ClampBounds bounds)
        => (Math.Clamp(x, bounds.MinX, bounds.MaxX), Math.Clamp(y, bounds.MinY, bounds.MaxY));
}
