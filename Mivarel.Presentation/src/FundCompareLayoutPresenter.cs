/*
 * Fixed layout numbers. The padding tuples are ordered Left, Top, Right, Bottom, so Pad0800 sets
 * only the top to 8.
 */
namespace Mivarel.Presentation;

public static class FundCompareLayoutPresenter
{
    public const double ThicknessUniform10 = 10;
    public const double Col120 = 120;

    public static (double Left, double Top, double Right, double Bottom) Pad0800 => (0, 8, 0, 0);
    public static (double Left, double Top, double Right, double Bottom) Pad4242 => (4, 2, 4, 2);
}
