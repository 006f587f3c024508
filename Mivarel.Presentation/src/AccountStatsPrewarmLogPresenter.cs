/*
 * Holds the yes/no rules and log-line builders for account-stats prewarm. Each rule passes through
 * or combines its flags, and both builders format under the invariant culture so numbers look the
 * same in every locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 账户统计页 prewarm 启动诊断日志。
/// </summary>
public static class AccountStatsPrewarmLogPresenter
{
    public static bool ShouldSkipBecauseStatsPresent(bool hasStats) => hasStats;

    public static bool ShouldSkipBecauseNoUsername(string? username)
        => string.IsNullOrWhiteSpace(username);

    /// <summary>
    /// Returns true only when warmed stats exist and their epoch still matches, so a result
    /// computed for an earlier epoch gets false.
    /// </summary>
    public static bool ShouldApplyWarmedStats(bool warmedNotNull, bool epochMatches)
        => warmedNotNull && epochMatches;

    public static bool ShouldWriteStatsMemory(bool statsStillNull) => statsStillNull;

    /// <summary>
    /// Every value is written as given, with no check for the -1 or 0 that the parameter names
    /// mention; the line always ends with the fixed offUi=1.
    /// </summary>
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
        long elapsedMs)
    {
        return string.Create(CultureInfo.InvariantCulture,
               $"[{isoNow}] surface-prewarm key=WarmAccountStats holdings={holdingsCountOrMinusOne} " +
               $"statDate={statDateOrZero} marketRefDayMs={marketRefDayMs} loadMs={loadMs} " +
               $"asOfMode={asOfMode} asOfDates={asOfDates} asOfMs={asOfMs} " +
               $"latestNavMs={latestNavMs} prevNavMs={prevNavMs} navDateMs={navDateMs} " +
               $"otherMs={otherMs} elapsedMs={elapsedMs} offUi=1");
    }

    public static string BuildSoftFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"prewarm-account-stats soft-fail {exceptionType}: {message}");
}
