/*
 * Gives the fill layer's left-center scale origin and X scale: 0 before an animated grow,
 * otherwise 1.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 详情页评级进度条填充层：原点左中心（0, 0.5）。
/// </summary>
public static class FundDetailRatingBarScalePresenter
{
    public const double OriginX = 0;
    public const double OriginY = 0.5;

    public static double ResolveInitialScaleX(bool animate) => animate ? 0 : 1;

    public static double ResolveFinalScaleX() => 1;
}
