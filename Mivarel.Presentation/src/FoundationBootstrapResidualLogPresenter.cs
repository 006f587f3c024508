/*
 * Formats the remaining foundation bootstrap log lines with the invariant culture so numbers read
 * the same in any locale. The built-lookup startup line is prefixed with the time in round-trip O
 * format, which includes the offset.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FoundationBootstrapResidualLogPresenter
{
    /// <summary>
    /// filled and total print as a fraction, so 3 of 10 gives count=3/10.
    /// </summary>
    public static string BuildMoneyPrevBackfillLog(int filled, int total)
        => string.Create(CultureInfo.InvariantCulture, $"board-money-prev-backfill from=latest count={filled}/{total}");

    /// <summary>
    /// exceptionType and message are written raw, so a message containing newlines spreads the
    /// entry over several lines.
    /// </summary>
    public static string BuildHandoffNavLookupSoftFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"handoff-nav-lookup soft-fail {exceptionType}: {message}");

    public static string BuildFoundationBootstrapStaleLog(int epoch)
        => string.Create(CultureInfo.InvariantCulture, $"foundation-bootstrap stale epoch={epoch}");

    public static string BuildBoardShellWarmStaleLog(int epoch)
        => string.Create(CultureInfo.InvariantCulture, $"board-shell-warm-stale epoch={epoch}");

    /// <summary>
    /// handoff 快消费日志(<c>handoff-nav-lookup built … offUi=1</c>)的唯一构建处。
    /// </summary>
    public static string BuildHandoffNavLookupBuiltStartupLog(
        DateTimeOffset now, int rows, int codes, long elapsedMs)
        => string.Create(CultureInfo.InvariantCulture, $"[{now:O}] handoff-nav-lookup built rows={rows} codes={codes} offUi=1 elapsedMs={elapsedMs}");
}
