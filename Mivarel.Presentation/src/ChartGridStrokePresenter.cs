using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// Grid / gridline stroke metrics shared by chart-family drawing callers and tooling rows.
/// </summary>
public static class ChartGridStrokePresenter
{
    /// <summary>Grid / gridline stroke thickness (1 px).</summary>
    public const double DefaultThickness = 1;

    /// <summary>Grid / gridline dash pattern (2 on, 3 off).</summary>
    public static IReadOnlyList<double> DefaultDash { get; } = [2d, 3d];

    /// <summary>Thickness resource value or <see cref="DefaultThickness"/> when missing.</summary>
    public static double CoalesceThickness(double? resourceThickness)
    {
        // Only null falls back; a resource value of 0 or a negative value is passed through as
        // given.
        return resourceThickness ?? DefaultThickness;
    }

    /// <summary>Dash resource values or <see cref="DefaultDash"/> when missing/short.</summary>
    public static IReadOnlyList<double> CoalesceDash(IReadOnlyList<double>? resourceDash)
    {
        // A list with fewer than two entries cannot form an on/off pair, so it falls back to the
        // 2-on, 3-off default.
        return resourceDash is { Count: >= 2 }
            ? resourceDash
            : DefaultDash;
    }
}
