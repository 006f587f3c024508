/*
 * Fixed layout numbers for the index market panel. Padding tuples run Left, Top, Right, Bottom,
 * and Corner1100 gives 1 to both top corners and 0 to the bottom ones.
 */
namespace Mivarel.Presentation;

public static class IndexMarketPanelLayoutPresenter
{
    public const double ThicknessUniform0 = 0;
    public const double ThicknessUniform1 = 1;
    public const double GridLength0 = 0;

    public static (double Left, double Top, double Right, double Bottom) Pad6000 => (6, 0, 0, 0);
    public static (double Left, double Top, double Right, double Bottom) Pad2121 => (2, 1, 2, 1);
    public static (double TopLeft, double TopRight, double BottomRight, double BottomLeft) Corner1100 => (1, 1, 0, 0);
}
