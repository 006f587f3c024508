/*
 * Decides whether the account-stats prewarm should skip, apply or write its results, and formats
 * its startup and soft-failure log lines. Each predicate only passes on or combines the caller's
 * flags, so the real conditions come from the caller. The log builders use the invariant culture,
 * so the numbers look the same under any user locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class AccountStatsSurfacePrewarmLogPresenter
{
    /// <summary>StatsAsOf：若当前交易日 stats 已就绪则整段跳过（ShouldSkipWhenStatsPresent）。</summary>
    public static bool ShouldSkipWhenStatsPresent(bool hasStats) => hasStats;

    /// <summary>
    /// Null, empty and whitespace-only usernames all count as missing and cause the skip.
    /// </summary>
    public static bool ShouldSkipWhenNoUsername(string username) =>
        string.IsNullOrWhiteSpace(username);

    /// <summary>
    /// Both flags must hold, so a non-null warmed result under a stale epoch returns false.
    /// </summary>
    public static bool ShouldApplyWarmedStats(bool warmedNotNull, bool epochCurrent) =>
        warmedNotNull && epochCurrent;

    public static bool ShouldWriteStatsWhenNull(bool currentStatsIsNull) =>
        currentStatsIsNull;

    public static string BuildOkStartupLog(
        string isoNow,
        int holdingsCountOrMinusOne,
        int statDateOrZero,
        long marketRefDayMs,
        long loadMs,
        string asOfMode,
        int asOfDates,
        long asOfMs,
        long latestNavMs,
        long prevNavMs,
        long navDateMs,
        long otherMs,
        long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmAccountStats holdings={holdingsCountOrMinusOne} statDate={statDateOrZero} marketRefDayMs={marketRefDayMs} loadMs={loadMs} asOfMode={asOfMode} asOfDates={asOfDates} asOfMs={asOfMs} latestNavMs={latestNavMs} prevNavMs={prevNavMs} navDateMs={navDateMs} otherMs={otherMs} elapsedMs={elapsedMs} offUi=1");

    public static string BuildSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture,
            $"prewarm-account-stats soft-fail {exceptionType}: {message}");
}
