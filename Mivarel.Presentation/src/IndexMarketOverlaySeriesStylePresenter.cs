namespace Mivarel.Presentation;

/// <summary>
/// Palette / style resolution for the index market overlay series. Falls back to a given
/// color slot, clamps supplied thickness/opacity into the UI-supported range. Pure helpers — no UI types.
/// </summary>
public static class IndexMarketOverlaySeriesStylePresenter
{
    /// <summary>Minimum / default overlay stroke thickness.</summary>
    public const double MinThickness = 0.5;
    /// <summary>
    /// Thickness is only raised to the minimum, never capped; a width of 0.2 becomes 0.5 and 8
    /// stays 8.
    /// </summary>
    public const double DefaultThickness = 1.1;
    /// <summary>Minimum / maximum overlay opacity.</summary>
    public const double MinOpacity = 0.05;
    /// <summary>
    /// Opacity is kept in both directions; 0.01 becomes 0.05 and 1.4 becomes 1.0.
    /// </summary>
    public const double MaxOpacity = 1.0;
    /// <summary>Minimum KLine candle height in pixels.</summary>
    public const double MinBarHeight = 1.0;

    /// <summary>
    /// Resolved render style for one overlay series.
    /// </summary>
    public readonly record struct SeriesStyle(int ColorIndex, double Thickness, double Opacity);

    /// <summary>
    /// Resolves the (color, thickness, opacity) tuple for an overlay series. Falls back to
    /// <paramref name="fallbackColorIndex"/> when no color index is given, and clamps supplied
    /// thickness/opacity into the UI-supported range. Any color index &gt; <c>seriesCount-1</c>
    /// collapses to the highest series index.
    /// </summary>
    public static SeriesStyle Resolve(
        int? colorIndex,
        int fallbackColorIndex,
        double? lineWidth,
        double? opacity,
        int seriesCount,
        double defaultThickness = DefaultThickness,
        double defaultOpacity = MaxOpacity) =>
        new(
            ColorIndex: Math.Clamp(colorIndex ?? fallbackColorIndex, 0, Math.Max(0, seriesCount - 1)),
            Thickness: lineWidth is { } width ? Math.Max(MinThickness, width) : defaultThickness,
            Opacity: opacity is { } alpha ? Math.Clamp(alpha, MinOpacity, MaxOpacity) : defaultOpacity);

    /// <summary>
    /// Clamps the overlay thickness into <c>[MinThickness, infinity)</c>.
    /// </summary>
    public static double ClampThickness(double lineWidth) => Math.Max(MinThickness, lineWidth);

    /// <summary>Clamps the overlay opacity into <c>[MinOpacity, MaxOpacity]</c>.</summary>
    public static double ClampOpacity(double opacity) => Math.Clamp(opacity, MinOpacity, MaxOpacity);

    /// <summary>
    /// Clamps the KLine candle height (in pixels) into <c>[MinBarHeight, infinity)</c>.
    /// </summary>
    public static double ClampBarHeight(double height) => Math.Max(MinBarHeight, height);
}
