/*
 * Picks a usable height for chart grid hosts by taking the first candidate strictly above
 * minReady, in order of preference. With minReady 4, ResolvePrefer(0, 3, 120) returns 120, because
 * neither 0 nor 3 exceeds 4.
 */
namespace Mivarel.Presentation;

/// <summary>
/// K 线 / 走势网格宿主有效高度解析：Dock 实测优先，<c>RenderSize</c> 次之，最后回落 <c>ActualHeight</c>。
/// </summary>
public static class IndexMarketAxisHostHeightPresenter
{
    /// <summary>
    /// A candidate equal to MinReady is rejected, so the value must be greater than 4.
    /// </summary>
    public const double MinReady = 4;

    /// <summary>主宿主有效高度（Dock 优先）。</summary>
    public static double ResolvePrefer(
        double primary,
        double secondary,
        double tertiary,
        double minReady = MinReady)
    {
        if (primary > minReady)
            return primary;
        if (secondary > minReady)
            return secondary;
        // The last fallback is returned unchecked and may itself be 4 or less.
        return tertiary;
    }

    /// <summary>
    /// 均线/RSI 子网格（实测优先，再回落 Dock 分数，再对宿主高度按比例估算，最后回落第三值）。
    /// </summary>
    public static double ResolveSubPrefer(
        double primary,
        double secondary,
        double host,
        double tertiary,
        double minReady = MinReady,
        double hostFraction = 0.5)
    {
        if (primary > minReady)
            return primary;
        if (secondary > minReady)
            return secondary;
        // The host height is scaled, so a host of 300 with the default fraction of 0.5 gives 150.
        if (host > minReady)
            return host * hostFraction;
        return tertiary;
    }
}
