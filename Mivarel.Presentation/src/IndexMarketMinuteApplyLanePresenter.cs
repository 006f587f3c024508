/*
 * Picks the scheduling lane for minute-chart data, with stream-driven live data going Low and the
 * rest Interactive, and decides whether a minute result reaches the UI.
 */
namespace Mivarel.Presentation;

/// <summary>分钟图 SetMinuteData 走 Low 优先级，与点击/缩放等 Interactive 交错。</summary>
public static class IndexMarketMinuteApplyLanePresenter
{
    public enum Lane
    {
        Interactive,
        Low
    }

    public static Lane Resolve(bool liveViaStream) =>
        liveViaStream ? Lane.Low : Lane.Interactive;

    /// <summary>切换周期/切回图库后，迟到的分钟请求不写 WebView；场内浏览（交易页可见、刷新关闭）时跳过切图。</summary>
    public static bool ShouldApplyUi(bool surfaceVisible, bool isListedStock, bool listedInBrowseMode)
    {
        // A hidden surface rejects any result. A listed stock is skipped only in browse mode, and
        // other codes ignore that flag.
        if (!surfaceVisible)
            return false;
        if (isListedStock && listedInBrowseMode)
            return false;
        return true;
    }
}
