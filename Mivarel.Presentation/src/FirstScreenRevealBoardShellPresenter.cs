namespace Mivarel.Presentation;

/// <summary>
/// 首屏 Reveal 与板块可浏览壳的先后。
/// 顺序=<b>壳先能画</b>再渐显、不等 <see cref="Mivarel.Presentation.BoardShellVisibleBoardRealizer.LowPriorityRealizeCompletedTask"/>。
/// </summary>
public static class FirstScreenRevealBoardShellPresenter
{
    /// <summary>
    /// 渐显前（<b>静态恒 true</b>）：先补登记 <b>+</b> 对可见板块跑一次与低优先级同参的
    /// <see cref="Mivarel.Presentation.BoardShellVisibleBoardRealizer"/>,
    /// **不等** fire-and-forget 的低优先级 realize。
    /// </summary>
    public static bool ShouldSyncShellBeforeReveal => true;

    /// <summary>
    /// Always false for now, because ShouldSyncShellBeforeReveal is true, so the low-priority
    /// realize is not queued again after the sync run.
    /// </summary>
    public static bool ShouldEnqueueBoardRealizeLow(bool syncShellBeforeReveal) => !syncShellBeforeReveal;
}
