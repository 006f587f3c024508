namespace Mivarel.Presentation;

/// <summary>Horizontal-center + Y coordinate on screen.</summary>
public readonly record struct CandlePoint(double X, double Y);

/// <summary>Closed enum of MA colours — keeps knowledge of brushes Avalonia-side.</summary>
public enum MaLineColor
{
    /// <summary>
    /// Adding a member here needs a matching brush on the Avalonia side, since the host resolves
    /// each key to a colour.
    /// </summary>
    Ma7, Ma30, Ma100, Ma365
}

/// <summary>
/// Bundle of candle + MA geometry returned by the pure-C# builder.
/// Empty arrays / lists when there is no data — the Avalonia view
/// just iterates the lists; no special-case logic in the View layer.
/// </summary>
public sealed record IndexMarketCandleChart(
    IReadOnlyList<IndexMarketCandleGeom> Candles,
    IReadOnlyList<IndexMarketMaLine> MaLines,
    double MinValue,
    double MaxValue,
    double SlotWidth)
{
    /// <summary>
    /// Shared single instance with empty lists and a zero range and slot width, so callers compare
    /// or iterate without null checks; any code dividing by MaxValue - MinValue or SlotWidth must
    /// test HasData first.
    /// </summary>
    public static IndexMarketCandleChart Empty { get; } =
        new(Array.Empty<IndexMarketCandleGeom>(),
            Array.Empty<IndexMarketMaLine>(),
            0, 0, 0);

    /// <summary>
    /// Only the candle list decides this; a chart whose MaLines are present but whose Candles are
    /// empty still counts as having no data, so the view draws nothing.
    /// </summary>
    public bool HasData => Candles.Count > 0;
}
