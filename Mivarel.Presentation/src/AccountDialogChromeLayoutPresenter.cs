/*
 * Holds fixed layout constants for account dialog chrome: border thicknesses, a corner radius and
 * a padding tuple.
 */
namespace Mivarel.Presentation;

public static class AccountDialogChromeLayoutPresenter
{
    // 壳层描边厚度取整数 0/1，避免半像素抗锯齿边。
    public const double ThicknessUniform1 = 1.0;

    public const double ThicknessUniform0 = 0.0;

    public const double Corner4 = 4.0;

    public static (double Left, double Top, double Right, double Bottom) Pad168168 => (16, 8, 16, 8);
}
