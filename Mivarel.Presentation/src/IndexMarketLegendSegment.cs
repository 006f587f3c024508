namespace Mivarel.Presentation;

/// <summary>图例中的一段文本，附带颜色索引与涨跌方向（默认中性 0）。</summary>
public sealed record IndexMarketLegendSegment(
    string Text,
    int ColorIndex,
    int Direction = 0);
