/*
 * Normalizes MA/EMA overlay line width and opacity, replacing invalid values with a fallback.
 */
namespace Mivarel.Presentation;

/// <summary>MA/EMA 叠加线粗细与不透明度：非法值钳制为 1，避免不可见或异常绘制。</summary>
public static class IndexMarketMaSeriesNormalizePresenter
{
    public static double ClampLineWidth(double lineWidth, double fallback = 1)
    {
        // The negated test also catches NaN, so NaN, 0 and negative widths fall back, while
        // positive infinity passes.
        if (!(lineWidth > 0))
            return fallback;
        return lineWidth;
    }

    /// <summary>configuredLine 与正文 MA 线一致；0 或非法视为未配置时口径 1。</summary>
    public static double ClampOpacity(double opacity, double fallback = 1)
    {
        // Accepts only (0, 1]; NaN, 0, negatives and values such as 1.5 fall back.
        if (!(opacity > 0) || !(opacity <= 1))
            return fallback;
        return opacity;
    }
}
