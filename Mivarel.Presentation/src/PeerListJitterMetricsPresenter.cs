/*
 * Layout helpers for the peer list: rounding to one decimal, and treating a size as unchanged when
 * width and height each differ by at most epsilon.
 */
namespace Mivarel.Presentation;

public static class PeerListJitterMetricsPresenter
{
    public const double LayoutEpsilon = 0.5;

    public static double Round1(double value) => Math.Round(value, 1);

    public static bool IsLayoutUnchanged(double prevWidth, double prevHeight, double width, double height, double epsilon = LayoutEpsilon)
        => Math.Abs(prevWidth - width) <= epsilon && Math.Abs(prevHeight - height) <= epsilon;
}
