namespace Mivarel.Presentation;

/// <summary>持仓排行进度条展示行；<see cref="BarRatio"/> 在 0~1 范围内做宽度比例绘制，归一化基准见 <see cref="FundDetailHoldingsRankPresenter"/>。</summary>
public sealed record FundDetailHoldingsRankBar(
    int Rank,
    string Name,
    double WeightPct,
    double BarRatio,
    string? BarBrushHex);
