/*
 * Width helpers for overlay columns: a lower clamp, and a change test that treats differences
 * under half a unit as equal.
 */
namespace Mivarel.Presentation;

public static class ChromeOverlayColumnWidthPresenter
{
    public const double WidthEpsilon = 0.5;

    public static double ClampToMin(double width, double minWidth) =>
        width < minWidth ? minWidth : width;

    /// <summary>
    /// The comparison is inclusive: 100 versus 100.5 differs, but 100 versus 100.4 does not.
    /// </summary>
    public static bool Differs(double current, double next, double epsilon = WidthEpsilon) =>
        Math.Abs(current - next) >= epsilon;
}
