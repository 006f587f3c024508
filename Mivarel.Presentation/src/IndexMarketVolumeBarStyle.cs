/*
 * Pure helpers for volume bars: bar width from slot size, usable height after bottom padding, and
 * up or down colouring from open, close or a prior close.
 */
namespace Mivarel.Presentation;

/// <summary>成交量柱样式纯函数：柱宽、绘图高度与涨跌配色，不依赖任何渲染细节。</summary>
public static class IndexMarketVolumeBarStyle
{
    /// <summary>成交量柱宽为槽宽的 40%。</summary>
    public const double WidthRatio = 0.4;

    /// <summary>柱宽再减去 1px 作为相邻柱之间的间隙。</summary>
    public const double GapPx = 1.0;

    /// <summary>绘图区高度减去 4px 作为底部留白。</summary>
    public const double BaselinePaddingPx = 4.0;

    /// <summary>可配合 0.4 比例与 ≥1px 下限使用的柱宽解析。</summary>
    public static double ResolveBarWidth(double slot)
    {
        // Example: slot 10 gives 10*0.4-1 = 3; slot 2 gives -0.2, clamped to 1.
        return Math.Max(1.0, slot * WidthRatio - GapPx);
    }

    /// <summary>把绘图区高度减去 <see cref="BaselinePaddingPx"/> 得到
    /// 实际满高对应的数值高度。最终结果保证大于等于 1。</summary>
    public static double ResolvePlotHeight(double height)
    {
        // Example: height 3 gives -1, clamped to 1, so the result stays positive.
        return Math.Max(1.0, height - BaselinePaddingPx);
    }

    /// <summary>解析成交量柱的涨跌（红涨绿跌）：开收不等时比较开收，否则与前一根收盘或昨收比较。</summary>
    public static bool ResolveIsUp(IndexMarketOhlcBar bar, IndexMarketOhlcBar? previousBar)
    {
        // The 1e-9 tolerance treats a near-equal open and close as flat.
        if (Math.Abs(bar.Close - bar.Open) > 1e-9)
        {
            return bar.Close >= bar.Open;
        }

        // Flat bars compare with the previous bar's close, or PrevClose when there is none; equal
        // counts as up.
        return previousBar is null ? bar.Close >= bar.PrevClose : bar.Close >= previousBar.Close;
    }
}
