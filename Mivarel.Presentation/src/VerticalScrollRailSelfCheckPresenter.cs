/*
 * Sets the limits for the rail's self-check bursts. A burst stops once six ticks have completed,
 * and ticks are spaced by UiTimingPresenter.Milliseconds400. A size change re-arms the rail only
 * if the width or height moved by more than the 0.01 layout epsilon.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>纵向滚动 rail 自检阈值（卡顿排查）。</summary>
public static class VerticalScrollRailSelfCheckPresenter
{
    public const int BurstTickCount = 6;

    public static TimeSpan BurstInterval => UiTimingPresenter.Milliseconds400;

    /// <summary>
    /// The &gt;= comparison means any count past six also stops the burst.
    /// </summary>
    public static bool ShouldStopAfterBurst(int ticksCompleted)
        => ticksCompleted >= BurstTickCount;

    /// <summary>SizeChanged 时是否应重新挂载 rail（绑定类变更）。</summary>
    public static bool ShouldRearmOnSizeChanged(
        double previousWidth,
        double previousHeight,
        double width,
        double height)
        => VerticalScrollRailMetricsPresenter.Differs(previousWidth, width)
           || VerticalScrollRailMetricsPresenter.Differs(previousHeight, height);
}
