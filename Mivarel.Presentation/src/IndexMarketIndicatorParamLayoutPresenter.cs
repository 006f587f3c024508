/*
 * Holds layout numbers for the parameter dialogs as plain doubles and (left, top, right, bottom)
 * tuples, so they can be mapped to any UI toolkit's thickness and corner types.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指标参数 / 画线参数壳层：Thickness 四元组、圆角等与平台无关的布局数值。
/// </summary>
public static class IndexMarketIndicatorParamLayoutPresenter
{
    public const double ThicknessUniform1 = 1;
    public const double ThicknessUniform0 = 0;
    public const double Corner4 = 4;

    /// <summary>
    /// Each padding property builds a new tuple whose values match its name.
    /// </summary>
    public static (double L, double T, double R, double B) Pad0_10_0_0 => (0, 10, 0, 0);

    public static (double L, double T, double R, double B) Pad0_8_0_0 => (0, 8, 0, 0);

    public static (double L, double T, double R, double B) Pad8_0_4_0 => (8, 0, 4, 0);

    public static (double L, double T, double R, double B) Pad10_8_10_8 => (10, 8, 10, 8);

    public static (double L, double T, double R, double B) Pad10 => (10, 10, 10, 10);
}
