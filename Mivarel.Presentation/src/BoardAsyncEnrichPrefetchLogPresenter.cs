/*
 * Formats one log line per outcome of the asynchronous board compare enrich, universe prefetch and
 * universe enrich jobs. Each line starts with its job name, followed by an outcome word such as
 * ok, stale, skip, enqueue-fail or fail. Methods only interpolate their arguments and hold no
 * state. Every line is built with string.Create and InvariantCulture, so epochs, row counts and
 * elapsed milliseconds format the same on any machine locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>Board compare enrich + universe prefetch log builders.</summary>
public static class BoardAsyncEnrichPrefetchLogPresenter
{
    public static string BuildEnrichStaleLog(int epoch)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich stale epoch={epoch}");

    /// <summary>
    /// The reason is fixed text rather than a parameter, so every skip logged through this method
    /// reads reason=snapshot2-empty.
    /// </summary>
    public static string BuildEnrichSkipEmptyLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich skip elapsedMs={elapsedMs} reason=snapshot2-empty");

    /// <summary>
    /// This carries the same epoch field as BuildEnrichStaleLog. Only the outcome word differs,
    /// which keeps the three stale variants apart when searching logs.
    /// </summary>
    public static string BuildEnrichStaleAfterParseLog(int epoch)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich stale-after-parse epoch={epoch}");

    public static string BuildEnrichStaleOnUiLog(int epoch)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich stale-on-ui epoch={epoch}");

    /// <summary>
    /// Prints filled over moneySourceRows as a ratio with a fixed from=latest-after-enrich tag. For
    /// example, 40 and 120 give count=40/120.
    /// </summary>
    public static string BuildMoneyPrevBackfillLog(int filled, int moneySourceRows)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-money-prev-backfill from=latest-after-enrich count={filled}/{moneySourceRows}");

    /// <summary>
    /// The eleven values are split across three concatenated interpolated segments. The trailing
    /// space inside each of the first two segments keeps the fields separated; without it, two
    /// key=value pairs would fuse into one token.
    /// </summary>
    public static string BuildEnrichOkLog(
        long elapsedMs,
        int latestRows,
        int moneyRows,
        string latestMode,
        string moneyMode,
        int latestHidden,
        int moneyHidden,
        int latestPruned,
        int moneyPruned,
        string latestHint,
        string moneyHint)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich ok elapsedMs={elapsedMs} latestRows={latestRows} moneyRows={moneyRows} " +
            $"latestMode={latestMode} moneyMode={moneyMode} latestHidden={latestHidden} moneyHidden={moneyHidden} " +
            $"latestPruned={latestPruned} moneyPruned={moneyPruned} latestHint={latestHint} moneyHint={moneyHint}");

    public static string BuildEnrichEnqueueFailLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich enqueue-fail elapsedMs={elapsedMs}");

    public static string BuildEnrichFailLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich fail elapsedMs={elapsedMs}");

    public static string BuildUniversePrefetchStaleLog(int epoch)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-universe-prefetch stale epoch={epoch}");

    /// <summary>
    /// The same rule applies here: the trailing space after collectiveRows keeps it apart from
    /// collectiveMoneyRows in the output.
    /// </summary>
    public static string BuildUniversePrefetchOkLog(
        long elapsedMs,
        int collectiveRows,
        int collectiveMoneyRows,
        int privateRows)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-universe-prefetch ok elapsedMs={elapsedMs} collectiveRows={collectiveRows} " +
            $"collectiveMoneyRows={collectiveMoneyRows} privateRows={privateRows}");

    public static string BuildUniversePrefetchEnqueueFailLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-universe-prefetch enqueue-fail elapsedMs={elapsedMs}");

    public static string BuildUniversePrefetchFailLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-universe-prefetch fail elapsedMs={elapsedMs}");

    public static string BuildUniverseEnrichStaleLog(int epoch)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-universe-enrich stale epoch={epoch}");

    /// <summary>
    /// As with the compare-enrich skip, the reason is fixed text, here qs-sm-empty, rather than a
    /// passed-in value.
    /// </summary>
    public static string BuildUniverseEnrichSkipEmptyLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-universe-enrich skip elapsedMs={elapsedMs} reason=qs-sm-empty");

    /// <summary>
    /// A null onlyUniverse prints only=both. Otherwise the enum value's ToString name is printed,
    /// so a set universe logs as only= followed by its member name.
    /// </summary>
    public static string BuildUniverseEnrichOkLog(
        long elapsedMs,
        Mivarel.Application.ChromeNavUniverse? onlyUniverse,
        int collectiveRows,
        int privateRows,
        string collectiveMode,
        string privateMode)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-universe-enrich ok elapsedMs={elapsedMs} only={onlyUniverse?.ToString() ?? "both"} " +
            $"collectiveRows={collectiveRows} privateRows={privateRows} " +
            $"collectiveMode={collectiveMode} privateMode={privateMode}");

    public static string BuildUniverseEnrichFailLog(long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-universe-enrich fail elapsedMs={elapsedMs}");
}
