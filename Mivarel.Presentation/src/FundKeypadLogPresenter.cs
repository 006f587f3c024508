/*
 * Formats one-line key=value diagnostic messages for the keypad picker's ensure, index-build,
 * rebind, refresh, debounce and suspend paths. Every method is a pure function of its arguments
 * with no shared state, so calls may come in any order and from any thread. Messages that hold
 * numbers are built with string.Create over the invariant culture, so counts, milliseconds and
 * megabyte figures look the same whatever the machine locale. The messages that interpolate only
 * strings skip this.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>Diagnostic log lines for FundKeypadPickController (UI uses LastLog).</summary>
public static class FundKeypadLogPresenter
{
    /// <summary>
    /// Booleans render as True or False, e.g. "ensure enter built=False ready=True count=0
    /// interactive=True".
    /// </summary>
    public static string BuildEnsureEnterLog(bool entriesBuilt, bool catalogReady, int count, bool interactive) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"ensure enter built={entriesBuilt} ready={catalogReady} count={count} interactive={interactive}");

    public static string BuildEnsureSkipDebouncePendingLog(string fingerprint) =>
        $"ensure skip reason=debounce-pending fp={fingerprint}";

    public static string BuildEnsureSkipCatalogNotReadyLog(int keepCount) =>
        string.Create(CultureInfo.InvariantCulture, $"ensure skip reason=catalog-not-ready keep={keepCount}");

    public static string BuildEnsureSkipBuildInflightLog(int count) =>
        string.Create(CultureInfo.InvariantCulture, $"ensure skip reason=build-inflight count={count}");

    /// <summary>
    /// Megabyte values are fixed to two decimals with a dot separator, so 1.5 becomes 1.50.
    /// phaseAllocMb is inserted verbatim between the brackets, and async=1 is constant text rather
    /// than an argument.
    /// </summary>
    public static string BuildIndexReadyLog(
        int count,
        double allocMb,
        double hzMb,
        double buildMb,
        string phaseAllocMb)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"index ready count={count} async=1 allocMb={allocMb:F2} hzMb={hzMb:F2} buildMb={buildMb:F2} phaseAllocMb=[{phaseAllocMb}]");

    public static string BuildRebuildStaleSnapshotLog(string nowFingerprint, string builtFingerprint)
        => $"rebuild stale-snapshot now={nowFingerprint} built={builtFingerprint} (deferred, no self-invalidate)";

    public static string BuildSkipRebindPanelHiddenLog(
        bool smartPickVisible,
        bool seasonReportVisible,
        int entries)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"skip rebind (panel hidden) smartPick={smartPickVisible} seasonReport={seasonReportVisible} entries={entries}");

    /// <summary>
    /// All durations are whole milliseconds supplied by the caller. thresholdMs is only echoed
    /// beside them, since no comparison happens here.
    /// </summary>
    public static string BuildUiApplySlowLog(
        long setMs,
        long bindMs,
        long uiTotalMs,
        long buildMs,
        int count,
        long thresholdMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"ui-apply-slow setMs={setMs} bindMs={bindMs} uiTotalMs={uiTotalMs} buildMs={buildMs} count={count} thresholdMs={thresholdMs}");

    /// <summary>
    /// The exception type and message are inserted unchanged, so a multi-line message produces a
    /// multi-line entry.
    /// </summary>
    public static string BuildEnsureFailLog(string exceptionType, string message)
        => $"ensure fail {exceptionType}: {message}";

    public static string BuildRefreshSkipUnchangedLog(string fingerprint, int count, string caller)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"refresh skip unchanged fp={fingerprint} count={count} (no rebind) caller={caller}");

    public static string BuildRefreshImmediateLog(string caller, string fingerprint)
        => $"refresh immediate caller={caller} fp={fingerprint}";

    public static string BuildRefreshDebouncePendingLog(string caller, string fingerprint)
        => $"refresh debounce-pending caller={caller} fp={fingerprint} (no restart)";

    public static string BuildRefreshDeferredLog(string caller, string fingerprint, int windowMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"refresh deferred caller={caller} fp={fingerprint} windowMs={windowMs}");

    public static string BuildDebounceCancelUnchangedLog(string fingerprint)
        => $"debounce cancel unchanged fp={fingerprint}";

    public static string BuildDebounceFireLog(string fingerprint)
        => $"debounce fire fp={fingerprint}";

    /// <summary>
    /// was is logged exactly as given, because this method reads no suspend state itself.
    /// </summary>
    public static string BuildSuspendResetLog(int was, string reason)
        => string.Create(CultureInfo.InvariantCulture, $"suspend reset was={was} reason={reason}");

}
