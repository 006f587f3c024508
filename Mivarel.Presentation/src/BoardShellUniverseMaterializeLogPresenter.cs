/*
 * Formats the universe-switch probes for cache reuse versus reload, and the row counts of a dual
 * latest and money materialization.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// <c>MainWindow.BoardShell</c> universe 切换与双轨物化探针（窗口壳层仅 Info）。
/// </summary>
public static class BoardShellUniverseMaterializeLogPresenter
{
    /// <summary>
    /// The cache and reload lines carry the same fields and differ only in their prefix.
    /// </summary>
    public static string BuildUniverseSwitchCacheLog(LegacyBoardSection section, ChromeNavUniverse universe) =>
        $"board-universe-switch-cache section={section} universe={universe}";

    public static string BuildUniverseSwitchReloadLog(LegacyBoardSection section, ChromeNavUniverse universe) =>
        $"board-universe-switch-reload section={section} universe={universe}";

    /// <summary>
    /// Both row counts are printed with invariant culture.
    /// </summary>
    public static string BuildDualMaterializeLog(int latestRows, int moneyRows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-shell-dual-materialize latest={latestRows} money={moneyRows}");
}
