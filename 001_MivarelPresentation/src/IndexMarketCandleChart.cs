namespace Mivarel.Presentation;

/// <summary>
/// One rendered candle in the index-values chart.
/// Coordinates carried in "view-space" where +Y goes DOWN (matches
/// Avalonia convention used by the rest of the canvases).
/// </summary>
public sealed record IndexMarketCandleGeom(
    /// <summary>Horizontal center (slot index + 0.5).</summary>
    double CenterX,
    /// <summary>Candle body top Y (smaller Y = higher on screen).</summary>
    double BodyTop,
    /// <summary>Candle body height (always ≥ 1 so even flat bars show).</summary>
    double BodyHeight,
    /// <summary>UpperShadow line: vertical line from BodyTop up to UpperWickTop.</summary>
    double UpperWickTop,
    /// <summary>LowerShadow line: from (BodyTop+BodyHeight) down to LowerWickBottom.</summary>
    double LowerWickBottom,
    /// <summary>True if CandleJsonDTO.Close &gt; Open (renders with up colour).</summary>
    bool IsUp);

/// <summary>One MA overlay polyline in the chart. Points are in view-space.</summary>
public sealed record IndexMarketMaLine(
    /// <summary>Display label e.g. "MA7".</summary>
    string Label,
    /// <summary>Brush colour key resolved by the Avalonia host.</summary>
    MaLineColor Color,
    /// <summary>Each point = (CenterX, Y) — first slot starts at index Skip.</summary>
    IReadOnlyList<CandlePoint> Points);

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
