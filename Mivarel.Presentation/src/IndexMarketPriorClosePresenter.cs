/*
 * Finds the previous close for the crosshair tip, preferring the full series and falling back to
 * the visible window. A close of 0 or less counts as missing.
 */
namespace Mivarel.Presentation;

/// <summary>十字浮层昨收：整段 K 内前一根收盘优先，窗口内回退。</summary>
public static class IndexMarketPriorClosePresenter
{
    public static double? ResolveForTip(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int viewStart,
        IReadOnlyList<IndexMarketOhlcBar> visible,
        int hoverIndex)
    {
        ArgumentNullException.ThrowIfNull(allBars);
        ArgumentNullException.ThrowIfNull(visible);
        if (hoverIndex < 0 || hoverIndex >= visible.Count)
        {
            return null;
        }

        var bigI = viewStart + hoverIndex;
        // bigI indexes allBars: viewStart 10 with hoverIndex 0 reads allBars[9]. When bigI is 0
        // there is no earlier bar, so the code falls back to the visible window.
        if (bigI > 0 && bigI <= allBars.Count)
        {
            var fromAll = allBars[bigI - 1].Close;
            if (fromAll > 0)
            {
                return fromAll;
            }
        }

        if (hoverIndex <= 0)
        {
            return null;
        }

        var fromVisible = visible[hoverIndex - 1].Close;
        return fromVisible > 0 ? fromVisible : null;
    }
}
