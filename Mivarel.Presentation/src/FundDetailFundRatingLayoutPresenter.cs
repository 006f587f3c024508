/*
 * Fixed pixel values for the rating panel shell: border thicknesses, corner radii and padding
 * tuples.
 */
namespace Mivarel.Presentation;

/// <summary>Fund 详情 · 评价壳像素常量巢（契约值域唯一来源，@Value 与拆分工具须同步引用）。</summary>
public static class FundDetailFundRatingLayoutPresenter
{
    public const double ThicknessUniform1 = 1;
    public const double ThicknessUniform0 = 0;
    public const double Corner2 = 2;
    public const double Corner6 = 6;
    public const double Corner4 = 4;
    public const double Corner1 = 1;

    /// <summary>
    /// Tuples are ordered Left, Top, Right, Bottom, so this one pads 8 horizontally and 4
    /// vertically.
    /// </summary>
    public static (double Left, double Top, double Right, double Bottom) Pad8484 => (8, 4, 8, 4);

    public static (double Left, double Top, double Right, double Bottom) Pad0204 => (0, 2, 0, 4);
}
