/*
 * Keeps the live-cue bubble's center at least pad from each plot edge, treating a negative pad as
 * 0.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>分钟最右 live 提示气泡中心钳制。</summary>
public static class IndexMarketMinuteLiveCuePresenter
{
    public static (double x, double y) ClampCenter(
        double centerX,
        double centerY,
        double plotW,
        double plotH,
        double pad)
    {
        var p = Math.Max(0, pad);
        // An axis is clamped only when the plot exceeds twice the pad; otherwise the value stays
        // as given. With width 100 and pad 8, x = 97 becomes 92.
        if (plotW > p * 2)
            centerX = Math.Clamp(centerX, p, plotW - p);
        if (plotH > p * 2)
            centerY = Math.Clamp(centerY, p, plotH - p);
        return (centerX, centerY);
    }
}
