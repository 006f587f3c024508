/*
 * Turns a 0–100 percentage into the start and end points, radius and large-arc flag of a clockwise
 * ring segment centred in a square of the given size, using Polar to place each point on the
 * circle.
 */
namespace Mivarel.Presentation;

/// <summary>与 <c>FundDetailPage</c> 600×600 环形弧线段坐标一一对应（WPF/云图共用模型）。</summary>
public static class FundDetailPeerRingGeometryPresenter
{
    public const double EmptyPercentThreshold = 0.05;

    public const double MaxSweepPercent = 99.9;

    public static double ClampPercent(double percent0To100) =>
        Math.Clamp(percent0To100, 0, 100);

    public static ArcSpec ResolveArc(double size, double stroke, double percent0To100)
    {
        var percent = ClampPercent(percent0To100);
        // Radius is inset by half the stroke on each side, so the stroked ring stays within the
        // size.
        var radius = (size - stroke) / 2.0;
        var cx = size / 2.0;
        var cy = size / 2.0;
        // A percent at or below 0.05, or a stroke at least as wide as the size, gives an empty
        // spec.
        if (percent <= EmptyPercentThreshold || radius <= 0)
        {
            return new ArcSpec(IsEmpty: true, 0, 0, 0, 0, radius, false);
        }

        const double start = -Math.PI / 2; // 12 点钟方向起，顺时针（与 WPF Canvas Y 向下一致）
        // Capped at 99.9 so the end point never lands back on the start; for example, 75% gives
        // 1.5π, which exceeds π and sets IsLargeArc.
        var sweep = Math.Min(percent, MaxSweepPercent) / 100.0 * (2 * Math.PI);
        var end = start + sweep;
        var (startX, startY) = Polar(cx, cy, radius, start);
        var (endX, endY) = Polar(cx, cy, radius, end);
        return new ArcSpec(false, startX, startY, endX, endY, radius, sweep > Math.PI);
    }

    public static (double X, double Y) Polar(double cx, double cy, double radius, double angle) =>
        (cx + radius * Math.Cos(angle), cy + radius * Math.Sin(angle));

    public readonly record struct ArcSpec(
        bool IsEmpty,
        double StartX,
        double StartY,
        double EndX,
        double EndY,
        double Radius,
        bool IsLargeArc);
}
