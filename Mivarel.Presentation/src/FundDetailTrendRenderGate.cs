/*
 * Decides what the trend chart does before drawing, checking conditions in a fixed order. An
 * active guzhi tab whose series is not ready, or fewer than two points, shows a placeholder. A
 * hidden chart is skipped, a canvas under 4 px in either dimension waits for layout, and otherwise
 * the chart draws.
 */
namespace Mivarel.Presentation;

/// <summary>行情趋势绘制前置条件（可单测）。</summary>
public static class FundDetailTrendRenderGate
{
    /// <summary>
    /// 任一维小于此阈值即视为布局未完成（0 或极小量）。
    /// </summary>
    public const double MinCanvasSize = 4d;

    public static FundDetailTrendRenderDecision Decide(
        int pointCount,
        double canvasWidth,
        double canvasHeight,
        bool chartVisible,
        bool guzhiTabActive = false,
        bool guzhiSeriesReady = false)
    {
        if (guzhiTabActive && !guzhiSeriesReady)
            return FundDetailTrendRenderDecision.ShowPlaceholder;

        if (pointCount < 2)
            return FundDetailTrendRenderDecision.ShowPlaceholder;

        if (!chartVisible)
            return FundDetailTrendRenderDecision.SkipHidden;

        if (canvasWidth < MinCanvasSize || canvasHeight < MinCanvasSize)
            return FundDetailTrendRenderDecision.DeferUntilLaidOut;

        return FundDetailTrendRenderDecision.Draw;
    }
}
