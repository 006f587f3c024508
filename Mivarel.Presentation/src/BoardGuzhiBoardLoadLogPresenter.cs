/*
 * Builds the lifecycle log lines for board valuation loading: prefetch, board fetch, the nav
 * lookup and join, date setup, column setup and soft refresh. Fixed messages are constants, and
 * variable ones are interpolated through string.Create with the invariant culture, so numbers have
 * no culture-specific separators. Each builder only formats text and returns it, and the caller is
 * responsible for writing it.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>板卡估值加载生命周期日志（Tick / fallback / 软刷新失败）。</summary>
public static class BoardGuzhiBoardLoadLogPresenter
{
    /// <summary>
    /// These fixed lines need no arguments, so they are shared constants rather than builders.
    /// </summary>
    public const string LoginRequiredNoCachedSnapshotLog = "guzhi-board-load LoginRequired (no cached snapshot)";
    public const string SoftRefreshSkipInFlightLog = "guzhi-soft-refresh skip reason=in-flight";
    public const string SetupColumnsDeferredOverlayHiddenLog =
        "guzhi-setup-columns deferred (board hidden by overlay)";

    public const string SetupColumnsDeferredNotRealtimeVisibleLog =
        "guzhi-setup-columns deferred (realtime value tab not visible)";

    /// <summary>
    /// Every soft-fail builder embeds the exception type and message verbatim after a colon, so a
    /// message that contains line breaks or colons passes through unchanged.
    /// </summary>
    public static string BuildPrefetchSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-prefetch soft-fail {exceptionType}: {message}");

    public static string BuildBoardFetchSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-board-fetch-soft-fail {exceptionType}: {message}");

    /// <summary>
    /// dataVer is printed as given, including the sentinel value held by the snapshot state when no
    /// version is known.
    /// </summary>
    public static string BuildNoSnapshotYetLog(string dataVer) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-board-load NoSnapshotYet dataver={dataVer}");

    public static string BuildSetupDateSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-setup-date-soft-fail {exceptionType}: {message}");

    /// <summary>
    /// elapsedMs is a long printed in invariant culture, so 1234 stays "1234" with no grouping
    /// separator.
    /// </summary>
    public static string BuildSetupDateDeferredEmptyLog(long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-setup-date-deferred-empty elapsedMs={elapsedMs}");

    /// <summary>
    /// codes is printed as a plain count before the elapsed time, as in "codes=12 elapsedMs=85".
    /// </summary>
    public static string BuildSetupDateDeferredAppliedLog(int codes, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-setup-date-deferred-applied codes={codes} elapsedMs={elapsedMs}");

    public static string BuildNavLookupPrefetchSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-nav-lookup-prefetch soft-fail {exceptionType}: {message}");

    public static string BuildBoardNavJoinSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-board-nav-join-soft-fail {exceptionType}: {message}");

    public static string BuildSoftRefreshFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-soft-refresh-fail {exceptionType}: {message}");
}
