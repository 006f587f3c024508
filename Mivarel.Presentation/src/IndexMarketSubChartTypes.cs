/*
 * Records describing subchart drawing data: named, styled line series of chart points, and
 * positioned bar geometry with an up/down flag.
 */
namespace Mivarel.Presentation;

public sealed record IndexMarketSubLineSeries(
    string Name,
    IReadOnlyList<IndexMarketChartPoint> Points,
    int ColorIndex,
    double LineWidth = 1.0,
    double Opacity = 1.0,
    int LineStyle = 0);

/// <summary>Subchart bar/histogram geometry.</summary>
public sealed record IndexMarketSubBarGeom(double CenterX, double TopY, double Height, double Width, bool IsUp);
