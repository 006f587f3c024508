/*
 * Formats the board shell's probe lines for idle refilter, tab-cache hits, stale prefetch and
 * universe switching. Each method only builds a string from its arguments and touches no state.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// <c>MainWindow.BoardShell</c> 空闲补挂、tab 预取缓存命中与 universe compare 绑定探针。
/// </summary>
public static class BoardShellIdleTabCacheLogPresenter
{
    /// <summary>
    /// dirty prints as True or False, so each skip line records whether the display was dirty at
    /// the time of the skip.
    /// </summary>
    public static string BuildIdleRefilterSkipLog(LegacyBoardSection section, bool dirty) =>
        $"board-shell-idle-refilter-skip section={section} dirty={dirty}";

    public static string BuildIdleRefilterDoneLog(LegacyBoardSection section, int rows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-shell-idle-refilter section={section} rows={rows}");

    /// <summary>
    /// Display and source counts are logged separately, so a filtered cache hit can show, for
    /// example, rows=40 source=120.
    /// </summary>
    public static string BuildTabCacheHitLog(LegacyBoardSection section, int displayRows, int sourceRows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-cache-hit section={section} rows={displayRows} source={sourceRows}");

    public static string BuildTabPrefetchStaleLog(LegacyBoardSection section, int epoch) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-prefetch-stale section={section} epoch={epoch}");

    /// <summary>
    /// itemsSourceKind is printed as the raw integer passed in, and the sample text is inserted as
    /// given.
    /// </summary>
    public static string BuildUniverseSwitchBindLog(
        LegacyBoardSection section,
        ChromeNavUniverse universe,
        int rows,
        string sample,
        int itemsSourceKind) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-universe-switch-bind section={section} universe={universe} rows={rows} sample={sample} itemsSourceKind={itemsSourceKind}");

    /// <summary>
    /// Here the universe arrives as a string, unlike the ChromeNavUniverse enum that the bind log
    /// takes.
    /// </summary>
    public static string BuildUniverseDiscardCacheLog(string universe, int sourceRows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-universe-discard-cache universe={universe} sourceRows={sourceRows}");
}
