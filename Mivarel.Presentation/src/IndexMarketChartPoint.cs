namespace Mivarel.Presentation;

/// <summary>图表坐标点。</summary>
public sealed record IndexMarketChartPoint(double X, double Y);
