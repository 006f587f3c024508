/*
 * Formats the INFO probe lines for each tab-switch outcome: fallback paint, cold visual-only,
 * cache hit, cold miss refresh, and release of display rows from the section being left.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// defer / cache / cold 热切换路径上的 INFO 探针（窗口 handler 仅 PerformanceOps.Info）。
/// </summary>
public static class BoardShellTabSwitchLogPresenter
{
    /// <summary>
    /// warmReady and binary print as True or False, which records the state that accompanied the
    /// fallback paint.
    /// </summary>
    public static string BuildFallbackPaintLog(
        LegacyBoardSection section,
        long elapsedMs,
        bool warmReady,
        bool binary) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-tab-switch-fallback-paint section={section} elapsedMs={elapsedMs} warmReady={warmReady} binary={binary}");

    /// <summary>
    /// Both cold variants share the board-tab-switch-cold prefix and differ only in the mode field,
    /// so a log filter must read mode to tell them apart.
    /// </summary>
    public static string BuildColdVisualOnlyLog(LegacyBoardSection section, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-switch-cold section={section} elapsedMs={elapsedMs} mode=visual-only");

    public static string BuildCacheHitLog(LegacyBoardSection section, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-switch-cache section={section} elapsedMs={elapsedMs}");

    public static string BuildColdMissRefreshLog(LegacyBoardSection section, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-switch-cold section={section} elapsedMs={elapsedMs} mode=miss-refresh");

    /// <summary>
    /// The section logged here is the one being left, not the target, and the two counts are logged
    /// exactly as passed in.
    /// </summary>
    public static string BuildDisplayReleaseLog(
        LegacyBoardSection leavingSection,
        int released,
        int sourceKept) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-display-release section={leavingSection} released={released} sourceKept={sourceKept}");
}
