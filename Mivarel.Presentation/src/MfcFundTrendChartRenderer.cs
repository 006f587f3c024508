/*
 * Computes the geometry and scales for a fund trend chart. It derives a layout of rectangles from
 * the control size, fits y-axis ranges with seven formatted labels, maps values to pixel points,
 * and formats percent-change text against a benchmark. BuildRenderPlan chains these steps. It
 * builds the layout, scales the net values, maps each one into the top plot and bundles the points
 * with the fixed layer order and the color constants.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Value range of one y axis; when built by BuildScale, Labels holds TopYAxisGridCount + 1 texts
/// ordered from Maximum down to Minimum.
/// </summary>
public sealed record MfcYAxisScale(
    double Minimum,
    double Maximum,
    IReadOnlyList<string> Labels);

public sealed record MfcFundTrendLayer(MfcFundTrendLayerKind Kind);

public sealed record MfcFundTrendRenderPlan(
    MfcFundTrendChartLayout Layout,
    IReadOnlyList<MfcFundTrendLayer> Layers,
    IReadOnlyList<string> TopYAxisLabels,
    IReadOnlyList<MfcPoint> NetValuePoints,
    string BackgroundColor,
    string FrameColor,
    string GridColor,
    string AxisTextColor,
    string NetValueLineColor,
    string PositiveBarColor,
    string NeutralBarColor,
    string NegativeBarColor);

public static class MfcFundTrendChartRenderer
{
    public const int TipInfoHeight = 20;
    public const int XMargin = 1;
    public const int YMargin = 1;
    public const int CurveYAxisDefaultWidth = 50;
    public const int TopYAxisDefaultWidth = 81;
    public const int XAxisHeight = 20;
    public const double DefaultCellWidth = 2d;
    public const double MaxCellWidth = 32d;
    public const double MinCellWidth = 0.1d;
    public const int TopYAxisGridCount = 6;
    public const int BottomYAxisGridCount = 4;
    public const string BackgroundColor = "#050505";
    public const string FrameColor = "#D02020";
    public const string GridColor = "#652020";
    public const string AxisTextColor = "#00FFFF";
    public const string NetValueLineColor = "#00FF00";
    public const string AreaFillTopColor = "#3300FF00";
    public const string AreaFillBottomColor = "#0000FF00";
    public const string PositiveBarColor = "#006DFF";
    public const string NeutralBarColor = "#FFFF00";
    public const string NegativeBarColor = "#FF2020";

    /// <summary>
    /// Negative sizes count as zero, and Min/Max keep every edge ordered so no rectangle inverts.
    /// Example: for 400×300, left is 81, right is 399, top is 20 and splitY is 280. The plot spans
    /// 81..399 by 20..280 and the bottom band spans 280..300. For a width of 50, left and right are
    /// both 50.
    /// </summary>
    public static MfcFundTrendChartLayout BuildLayout(int width, int height)
    {
        var safeWidth = Math.Max(0, width);
        var safeHeight = Math.Max(0, height);
        var outer = new MfcRect(0, 0, safeWidth, safeHeight);
        var left = Math.Min(TopYAxisDefaultWidth, safeWidth);
        var right = Math.Max(left, safeWidth - XMargin);
        var top = Math.Min(TipInfoHeight, safeHeight);
        var splitY = Math.Max(top, safeHeight - TipInfoHeight);
        return new MfcFundTrendChartLayout(
            outer,
            new MfcRect(left, top, right, splitY),
            new MfcRect(left, splitY, right, splitY),
            new MfcRect(left, splitY, right, safeHeight));
    }

    /// <summary>
    /// An empty list gets the range 0..1. A flat series is widened by max(0.01, 2% of |max|), split
    /// evenly on both sides. Example: all values 1.5 give a padding of 0.03, so the range becomes
    /// 1.485..1.515.
    /// </summary>
    public static MfcYAxisScale CalculateYAxis(IReadOnlyList<double> values)
    {
        if (values.Count == 0)
        {
            return BuildScale(0d, 1d, false);
        }
        var minimum = values.Min();
        var maximum = values.Max();
        if (Math.Abs(maximum - minimum) < 0.0001d)
        {
            var padding = Math.Max(0.01d, Math.Abs(maximum) * 0.02d);
            minimum -= padding / 2d;
            maximum += padding / 2d;
        }
        return BuildScale(minimum, maximum, false);
    }

    /// <summary>
    /// Same as CalculateYAxis but with percent labels, a default range of ±0.01 and a flatness
    /// threshold of 1e-6. Example: all values 0.05 give a padding of 0.01, so the range becomes
    /// 0.045..0.055 and the labels run from "5.50%" to "4.50%".
    /// </summary>
    public static MfcYAxisScale CalculatePercentYAxis(IReadOnlyList<double> percentRatios)
    {
        if (percentRatios.Count == 0)
        {
            return BuildScale(-0.01d, 0.01d, true);
        }

        var minimum = percentRatios.Min();
        var maximum = percentRatios.Max();
        if (Math.Abs(maximum - minimum) < 0.000001d)
        {
            var padding = Math.Max(0.01d, Math.Abs(maximum) * 0.02d);
            minimum -= padding / 2d;
            maximum += padding / 2d;
        }

        return BuildScale(minimum, maximum, true);
    }

    /// <summary>
    /// A zero, NaN or infinite benchmark yields 0 instead of dividing. Example: a value of 1.1
    /// against a benchmark of 1.0 gives 0.1.
    /// </summary>
    public static double ToPercentRatio(double value, double benchMark)
    {
        if (benchMark == 0d || double.IsNaN(benchMark) || double.IsInfinity(benchMark))
        {
            return 0d;
        }
        return (value - benchMark) / benchMark;
    }

    /// <summary>
    /// When isMoney is set, the value is already a percentage, so it is divided by 100 and
    /// benchMark is ignored.
    /// </summary>
    public static double ToPercentDisplayValue(double value, double benchMark, bool isMoney)
    {
        return isMoney ? value / 100d : ToPercentRatio(value, benchMark);
    }

    /// <summary>
    /// Money values print the raw figure with four decimals. Others print the ratio times 100 with
    /// two decimals, for example 1.05 against 1.00 gives "5.00%". These interpolations use the
    /// current culture, unlike BuildScale.
    /// </summary>
    public static string BuildPercentPointText(DateTime date, double rawValue, double benchMark, bool isMoney)
    {
        return isMoney
            ? $"{date:yyyy-MM-dd} {rawValue:0.0000}%"
            : $"{date:yyyy-MM-dd} {ToPercentDisplayValue(rawValue, benchMark, isMoney) * 100d:0.00}%";
    }

    public static string BuildPercentHoverText(DateTime date, double rawValue, double benchMark, bool isMoney)
    {
        return MfcFundTrendChartHoverCopyPresenter.DatePrefix + BuildPercentPointText(date, rawValue, benchMark, isMoney);
    }

    /// <summary>
    /// Indexes spread evenly from the left edge (index 0) to the right edge (count - 1).
    /// Out-of-range indexes are clamped, and a count of 1 or less puts the point at the left edge.
    /// Example: index 2 of 5 gives a ratio of 0.5.
    /// </summary>
    public static MfcPoint MapPoint(int index, int count, double value, MfcRect plot, MfcYAxisScale scale)
    {
        var safeCount = Math.Max(1, count);
        var ratio = safeCount == 1 ? 0d : (double)Math.Clamp(index, 0, safeCount - 1) / (safeCount - 1);
        return MapPointByRatio(ratio, value, plot, scale);
    }

    /// <summary>
    /// Y is inverted, so Maximum lands on plot.Top and Minimum on the bottom edge. Values outside
    /// the scale are clamped to the edges, and the range is floored at 0.0001 to avoid dividing by
    /// zero. Example: Top 20, Height 260, scale 1..2 and value 1.25 give a valueRatio of 0.75, so y
    /// is 215.
    /// </summary>
    public static MfcPoint MapPointByRatio(double ratioX, double value, MfcRect plot, MfcYAxisScale scale)
    {
        var safeRatio = Math.Clamp(ratioX, 0d, 1d);
        var x = (int)Math.Round(plot.Left + plot.Width * safeRatio);
        var range = Math.Max(0.0001d, scale.Maximum - scale.Minimum);
        var valueRatio = 1d - (value - scale.Minimum) / range;
        var y = (int)Math.Round(plot.Top + plot.Height * Math.Clamp(valueRatio, 0d, 1d));
        return new MfcPoint(x, y);
    }

    public static double ClampCellWidth(double cellWidth)
    {
        return Math.Clamp(cellWidth, MinCellWidth, MaxCellWidth);
    }

    /// <summary>
    /// Produces one point per net value, all in layout.TopPlot. An empty list gives no points and
    /// the 0..1 labels.
    /// </summary>
    public static MfcFundTrendRenderPlan BuildRenderPlan(
        IReadOnlyList<double> netValues,
        IReadOnlyList<double> barValues,
        int width,
        int height)
    {
        var layout = BuildLayout(width, height);
        var yAxis = CalculateYAxis(netValues);
        var points = new MfcPoint[netValues.Count];
        for (var i = 0; i < points.Length; i++)
        {
            points[i] = MapPoint(i, netValues.Count, netValues[i], layout.TopPlot, yAxis);
        }

        return new MfcFundTrendRenderPlan(
            layout,
            BuildTradingViewLayers(),
            yAxis.Labels,
            points,
            BackgroundColor,
            FrameColor,
            GridColor,
            AxisTextColor,
            NetValueLineColor,
            PositiveBarColor,
            NeutralBarColor,
            NegativeBarColor);
    }

    /// <summary>
    /// Labels step down from maximum in equal parts. The last label is recomputed from minimum
    /// itself so that rounding in maximum - step*6 cannot shift the bottom label. Example: 1.0..1.6
    /// gives "1.6000", "1.5000" … "1.0000".
    /// </summary>
    private static MfcYAxisScale BuildScale(double minimum, double maximum, bool percentLabels)
    {
        var labels = new string[TopYAxisGridCount + 1];
        var step = (maximum - minimum) / TopYAxisGridCount;
        for (var i = 0; i < labels.Length; i++)
        {
            var value = maximum - step * i;
            labels[i] = percentLabels
                ? (value * 100d).ToString("0.00", CultureInfo.InvariantCulture) + "%"
                : value.ToString("0.0000", CultureInfo.InvariantCulture);
        }
        labels[^1] = percentLabels
            ? (minimum * 100d).ToString("0.00", CultureInfo.InvariantCulture) + "%"
            : minimum.ToString("0.0000", CultureInfo.InvariantCulture);
        return new MfcYAxisScale(minimum, maximum, labels);
    }

    /// <summary>
    /// Returns a fixed layer order that BuildRenderPlan passes through unchanged.
    /// </summary>
    private static IReadOnlyList<MfcFundTrendLayer> BuildTradingViewLayers()
    {
        return new[]
        {
            new MfcFundTrendLayer(MfcFundTrendLayerKind.Background),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.Frame),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.TopGrid),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.TopYAxisLabels),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.AreaFill),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.NetValueLine),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.Crosshair),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.XAxisLabels),
            new MfcFundTrendLayer(MfcFundTrendLayerKind.TipInfo),
        };
    }
}
