/*
 * Formats the diagnostic lines for industry-board prewarm outcomes and for applying the
 * cross-process index quote snapshot. Each builder formats with the invariant culture, so numbers
 * and timestamps print the same whatever the user's locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Index prewarm / industry-board diag lines shared by App flow and integration tests.
/// </summary>
public static class IndexPrewarmDiagLogPresenter
{
    public static string BuildIndustryBoardWarmFailLog(string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"industry-board warm fail: {message}");

    public static string BuildIndustryBoardAwaitSoftFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"industry-board await soft-fail {exceptionType}: {message}");

    /// <summary>
    /// The budget in milliseconds comes before the exception type, so a budget soft-fail line can
    /// be told apart from a plain await soft-fail line.
    /// </summary>
    public static string BuildIndustryBoardBudgetSoftFailLog(
        int budgetMs,
        string exceptionType,
        string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"industry-board prewarm budget soft-fail budgetMs={budgetMs} {exceptionType}: {message}");

    /// <summary>
    /// A fixed message, so it is returned directly rather than built through string.Create.
    /// </summary>
    public static string BuildIndustryBoardFetchNullLog() =>
        "industry-board fetch returned null (no token or empty BK codes)";

    /// <summary>
    /// The "O" round-trip format writes an ISO 8601 timestamp with its offset, so lines from
    /// different sources sort and compare correctly.
    /// </summary>
    public static string BuildIndustryBoardApplyStartupLog(DateTimeOffset now, int bars, long elapsedMs) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] index-prewarm industry-board-apply bars={bars} ms={elapsedMs}");

    public static string BuildIndexQuoteSnapshotAppliedStartupLog(DateTimeOffset now, int rows) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] index-quote-snapshot applied rows={rows} (cross-process cache)");
}
