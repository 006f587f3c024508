/*
 * Supplies the text of the first-screen prewarm wave log lines, plus two boolean rules for the
 * listed surface. The wave lines trace the wave's progress: it begins, keys are deferred, chrome
 * lists fill with a begin and done pair, and each step logs either its sync and total times or a
 * soft failure. ShouldBindListedDeferred is true only when a panel exists and the snapshot has
 * items. ShouldRetryListedLoad is true exactly when the store is not yet ready.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

/// <summary>Surface 统一首屏预热波次（MainWindow）延后 fill 与 listed ready 规则的纯文案与决策。格式锁定见 SurfacePrewarmWaveLogPresenterTests。</summary>
public static class SurfacePrewarmWaveLogPresenter
{
    public static string BuildWaveBeginLog(string isoNow) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm wave begin");

    /// <summary>
    /// keys is a single preformatted string, written after keys= exactly as given.
    /// </summary>
    public static string BuildWaveDeferredLog(string isoNow, string keys) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm wave deferred keys={keys}");

    public static string BuildDeferredChromeBeginLog(string isoNow) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill deferred chrome lists begin");

    /// <summary>
    /// This line pairs with BuildDeferredChromeBeginLog, and only the done line carries the elapsed
    /// time.
    /// </summary>
    public static string BuildDeferredChromeDoneLog(string isoNow, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill deferred chrome lists done elapsedMs={elapsedMs}");

    public static string BuildListedKeypadPreloadSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds keypad preload soft-fail {exceptionType}: {message}");

    /// <summary>
    /// The line uses the surface-fill key= prefix like the fill success line, but it hardcodes the
    /// key WarmSecondary and a phase field instead of ok detail=.
    /// </summary>
    public static string BuildSecondaryUniversesOkLog(string isoNow, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmSecondary phase=rating-manager-universes elapsedMs={elapsedMs}");

    public static string BuildSecondaryUniversesSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"warm secondary universes soft-fail {exceptionType}: {message}");

    /// <summary>
    /// The announcement success line records only the fixed recent7-cached marker and carries no
    /// timing.
    /// </summary>
    public static string BuildAnnouncementCachedLog(string isoNow) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmAnnouncement recent7-cached");

    public static string BuildAnnouncementSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"warm announcement cache soft-fail {exceptionType}: {message}");

    /// <summary>
    /// The caller measures both syncMs and totalMs; for example ("T", "Index", 5, 40) gives "[T]
    /// surface-prewarm-sync key=Index syncMs=5 totalMs=40".
    /// </summary>
    public static string BuildStepSyncLog(string isoNow, string key, long syncMs, long totalMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm-sync key={key} syncMs={syncMs} totalMs={totalMs}");

    public static string BuildStepSoftFailLog(string key, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"surface-prewarm soft-fail key={key} {exceptionType}: {message}");

    /// <summary>WireOpenFundListedWorkspaceAutoLoad 中 Panel 可绑定时的 listed-deferred TryBind 规则（与 Modules.Listed ListedDeferredBindingPresenter 同源逻辑；纯份保留在 Presentation 以便 net10.0-windows Pc 直接调用）。</summary>
    public static bool ShouldBindListedDeferred(bool panelExists, bool snapshotHasItems) =>
        panelExists && snapshotHasItems;

    /// <summary>listed-funds-ready 调度守卫：仅当 listed 尚未就绪时才需要 16ms 补跑（callingDispatcherSync 路径的二次守卫）。</summary>
    public static bool ShouldRetryListedLoad(bool storeReady) => !storeReady;
}
