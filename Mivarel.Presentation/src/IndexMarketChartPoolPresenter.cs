/*
 * Clamps pooled overlay-bar counts and heights so drawing code never receives negative counts or
 * bars shorter than one unit.
 */
namespace Mivarel.Presentation;

/// <summary>图表池化覆盖条正交/交错 N 值（WinForms 仅 <c>Math.Max</c> 转发）。</summary>
public static class IndexMarketChartPoolPresenter
{
    /// <summary>
    /// Negative inputs count as 0, so (-3, 5) gives 5 and (-1, -2) gives 0.
    /// </summary>
    public static int ResolveInterleavedPairCount(int firstCount, int secondCount)
        => Math.Max(Math.Max(0, firstCount), Math.Max(0, secondCount));

    public static double ResolveBarDisplayHeight(double height)
        => Math.Max(1.0, height);
}
