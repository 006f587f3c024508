namespace Mivarel.Presentation;

/// <summary>
/// 十字线 VerticalTip：隐藏时不可 Clear tip children，否则 header TextBlock 会被卸载重建（数值标签消失）。
/// </summary>
public static class IndexMarketCrosshairTipReusePresenter
{
    /// <summary>隐藏态是否清空 tip 子树；false 时复用同一根 header TextBlock。</summary>
    public static bool ShouldClearTipChildrenOnHide => false;

    /// <summary>
    /// Row slots only ever grow; a negative current count counts as 0.
    /// </summary>
    public static bool NeedsMoreRowSlots(int currentSlots, int neededRows) =>
        neededRows > Math.Max(0, currentSlots);

    public static int ResolveEnsuredRowSlots(int currentSlots, int neededRows) =>
        Math.Max(Math.Max(0, currentSlots), Math.Max(0, neededRows));
}
