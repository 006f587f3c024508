namespace Mivarel.Presentation;

/// <summary>
/// 指数市场十字线悬浮价格解析与涨跌判定。对应 WinUI:
/// <c>IndexMarketPage.xaml.cs</c> 中主线价格解析 <c>TryResolveMainHoverGivenPrice</c> 与
/// 红绿着色 <c>IsIndexPriceUpVersusReference</c>。
///
/// 分钟模式（<see cref="IndexMarketChartMode.Minute"/>）取预抽取的分钟价序列；
/// 日线模式取预派生的视窗内主线 OHLC 条目。只覆盖<b>价格层</b>，时间坐标依赖控制器视窗/像素，
/// 留在调用侧。</summary>
public static class IndexMarketHoverPricePresenter
{

    /// <summary>
    /// 解析<b>主线</b>悬浮价格（分钟价 / 日线 <see cref="IndexMarketOhlcBar.Close"/>）。
    /// 索引越界或无价格序列返回 <c>false</c>（quick-return）。
    /// </summary>
    public static bool TryResolveMain(
        IndexMarketChartMode mode,
        int hoverIndex,
        IReadOnlyList<double>? minutePrices,
        IReadOnlyList<IndexMarketOhlcBar>? visibleDailyBars,
        out double price)
    {
        price = 0;
        // Negative indices are rejected before any mode check, so price stays 0 on every false
        // return.
        if (hoverIndex < 0)
        {
            return false;
        }

        // Any mode other than Minute takes the daily path.
        if (mode == IndexMarketChartMode.Minute)
        {
            if (minutePrices == null || hoverIndex >= minutePrices.Count)
            {
                return false;
            }

            // Minute prices are returned as stored, including zero or NaN values.
            price = minutePrices[hoverIndex];
            return true;
        }

        // hoverIndex is a visible-window index, not a full-series index.
        if (visibleDailyBars == null || hoverIndex >= visibleDailyBars.Count)
        {
            return false;
        }

        // 悬浮价格显示为视窗内 K 线收盘价。
        price = visibleDailyBars[hoverIndex].Close;
        return true;
    }

    /// <summary>
    /// 对齐 WinUI <c>IsIndexPriceUpVersusReference</c>：
    /// <c>price &gt;= referencePrice</c>（无参考价 → 视为红/涨）。
    /// </summary>
    public static bool IsUpVersusReference(double price, double? reference) =>
        reference is not double r || price >= r;
}
