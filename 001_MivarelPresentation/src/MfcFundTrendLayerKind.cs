namespace Mivarel.Presentation;

/// <summary>
/// Draw layers of the legacy fund trend chart, back to front.
/// </summary>
public enum MfcFundTrendLayerKind
{
    Background,
    Frame,
    TopGrid,
    TopYAxisLabels,
    AreaFill,
    NetValueLine,
    Crosshair,
    XAxisLabels,
    TipInfo
}
