/*
 * Bundles sub-chart render data (bars, line series, reference levels, value range and legend
 * text), with one shared Empty instance for when nothing is plotted.
 */
namespace Mivarel.Presentation;

/// <summary>分时图下方子图的渲染数据。Bars 与 Lines 可同时存在，
/// ReferenceLevels 用于绘制参考线。</summary>
public sealed record IndexMarketSubChartPlot(
    IReadOnlyList<IndexMarketSubBarGeom> Bars,
    IReadOnlyList<IndexMarketSubLineSeries> Lines,
    IReadOnlyList<double> ReferenceLevels,
    double MinValue,
    double MaxValue,
    string LegendText)
{
    /// <summary>占位空绘图。</summary>
    public static IndexMarketSubChartPlot Empty { get; } = new(
        Array.Empty<IndexMarketSubBarGeom>(),
        Array.Empty<IndexMarketSubLineSeries>(),
        Array.Empty<double>(),
        0,
        0,
        string.Empty);

    /// <summary>
    /// Line series with no points do not count, so Empty and point-less series both report false.
    /// </summary>
    public bool HasData => Bars.Count > 0 || Lines.Any(line => line.Points.Count > 0);
}
