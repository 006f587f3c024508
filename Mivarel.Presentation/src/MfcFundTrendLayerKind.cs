/*
 * Members are numbered in draw order: Background at 0 first, TipInfo at 8 last.
 */
namespace Mivarel.Presentation;

/// <summary>旧版基金走势图的绘制图层，按绘制先后排列。</summary>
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
