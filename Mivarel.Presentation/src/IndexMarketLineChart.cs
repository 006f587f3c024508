/*
 * Holds line-chart points together with their vertical range and an optional reference line.
 */
namespace Mivarel.Presentation;

/// <summary>折线图数据：点序列、纵轴范围与可选参考线。</summary>
public sealed record IndexMarketLineChart(
    IReadOnlyList<IndexMarketChartPoint> Points,
    double MinValue,
    double MaxValue,
    double? ReferenceY)
{
    /// <summary>
    /// Shared empty instance with a zero range; HasData is false for it.
    /// </summary>
    public static IndexMarketLineChart Empty { get; } =
        new(Array.Empty<IndexMarketChartPoint>(), 0d, 0d, null);

    public bool HasData => Points.Count > 0;
}
