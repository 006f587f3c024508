/*
 * Chooses what Esc does on the index chart: nothing in browse mode, return to browse when no range
 * is selected, otherwise clear the range.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指数行情图表按 Esc：浏览模式下勿吸收，交还主窗口归顶。
/// </summary>
public static class IndexMarketChartEscapePresenter
{
    public static IndexMarketChartEscapeAction Decide(bool isBrowseMode, bool hasRangeSelection)
    {
        if (isBrowseMode)
            return IndexMarketChartEscapeAction.None;
        if (!hasRangeSelection)
            return IndexMarketChartEscapeAction.GoBrowse;
        return IndexMarketChartEscapeAction.ClearRange;
    }
}
