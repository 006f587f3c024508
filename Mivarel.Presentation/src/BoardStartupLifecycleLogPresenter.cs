/*
 * Formats one-line log messages for board startup lifecycle pruning and saving, each a fixed
 * prefix followed by key=value pairs. string.Create with the invariant culture keeps numbers free
 * of locale-specific digits or separators, so the lines read the same on every machine. Prune
 * results, skips, stale epochs, UI timing splits, enqueue failures and general failures share the
 * board-startup-lifecycle-prune prefix. Save outcomes use -save and -save-fail instead.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public static class BoardStartupLifecycleLogPresenter
{
    /// <summary>
    /// The section value is written through the enum's name, for example section=Guzhi, not through
    /// its number.
    /// </summary>
    public static string BuildPruneSectionLog(
        LegacyBoardSection section,
        int removed,
        int remainSource,
        int remainDisplay,
        int hiddenSet) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune section={section} removed={removed} remainSource={remainSource} remainDisplay={remainDisplay} hiddenSet={hiddenSet}");

    public static string BuildPruneStaleLog(int epoch) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune stale epoch={epoch}");

    public static string BuildPruneSkipHiddenEmptyLog(long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune skip elapsedMs={elapsedMs} reason=hidden-empty");

    /// <summary>
    /// The stage value is fixed text and is not taken from a parameter.
    /// </summary>
    public static string BuildPruneOkLog(
        long elapsedMs,
        int latestHidden,
        int moneyHidden,
        int latestPruned,
        int moneyPruned,
        int latestSource,
        int moneySource) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune ok stage=network-after-handoff-skip elapsedMs={elapsedMs} latestHidden={latestHidden} moneyHidden={moneyHidden} latestPruned={latestPruned} moneyPruned={moneyPruned} latestSource={latestSource} moneySource={moneySource}");

    public static string BuildPruneUiSplitLog(
        long cbTotalMs,
        long pruneLatestMs,
        long pruneMoneyMs,
        long saveMs,
        int latestRows,
        int moneyRows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune ui-split cbTotalMs={cbTotalMs} pruneLatestMs={pruneLatestMs} pruneMoneyMs={pruneMoneyMs} saveMs={saveMs} latestRows={latestRows} moneyRows={moneyRows}");

    public static string BuildPruneEnqueueFailLog(long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune enqueue-fail elapsedMs={elapsedMs}");

    /// <summary>
    /// The exception type and message follow the key=value pairs without quoting or escaping, so
    /// the message runs to the end of the line, e.g. "fail elapsedMs=12 IOException: disk full".
    /// </summary>
    public static string BuildPruneFailLog(long elapsedMs, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-prune fail elapsedMs={elapsedMs} {exceptionType}: {message}");

    /// <summary>
    /// The path is written exactly as given, without quoting, as the last field.
    /// </summary>
    public static string BuildSaveOkLog(int latestHidden, int moneyHidden, string path) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-save latestHidden={latestHidden} moneyHidden={moneyHidden} path={path}");

    public static string BuildSaveFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"board-startup-lifecycle-save-fail {exceptionType}: {message}");
}
