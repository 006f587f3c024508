/*
 * Decides whether preparing the first surface should go ahead and builds its log lines.
 * EvaluateEntry checks for a pending pair before the epoch, so with no pair the result is
 * SkipNoPendingPair even when the epoch is also stale. IsStaleAfterBg is the same epoch check
 * repeated after background work finishes. Every log line starts with the bracketed timestamp and
 * the "prepare-first-surface" tag.
 */
namespace Mivarel.Presentation;

public static class PrepareFirstSurfaceGatePresenter
{
    public static PrepareFirstSurfaceGateDecision EvaluateEntry(bool hasPendingPair, bool epochCurrent)
    {
        if (!hasPendingPair)
        {
            return PrepareFirstSurfaceGateDecision.SkipNoPendingPair;
        }

        if (!epochCurrent)
        {
            return PrepareFirstSurfaceGateDecision.SkipStaleEpoch;
        }

        return PrepareFirstSurfaceGateDecision.Proceed;
    }

    public static bool IsStaleAfterBg(bool epochCurrent) => !epochCurrent;

    /// <summary>
    /// Plain concatenation is enough here because the line holds no numbers that culture could
    /// change.
    /// </summary>
    public static string BuildSkipNoPairLog(string isoNow) =>
        "[" + isoNow + "] prepare-first-surface skip (no pending warm pair)";

    public static string BuildStaleEpochLog(string isoNow, int epoch) =>
        System.FormattableString.Invariant($"[{isoNow}] prepare-first-surface stale epoch={epoch}");

    public static string BuildBindBeginLog(string isoNow, int epoch) =>
        System.FormattableString.Invariant($"[{isoNow}] prepare-first-surface bind begin epoch={epoch}");

    public static string BuildBgPackDoneLog(string isoNow, long elapsedMs, int latestCount, int moneyCount, bool compareMerged) =>
        System.FormattableString.Invariant(
            $"[{isoNow}] prepare-first-surface bg-pack elapsedMs={elapsedMs} latest={latestCount} money={moneyCount} compareMerged={compareMerged}");

    public static string BuildStaleAfterBgLog(string isoNow, int epoch) =>
        System.FormattableString.Invariant($"[{isoNow}] prepare-first-surface stale-after-bg epoch={epoch}");

    /// <summary>
    /// Bytes become megabytes by dividing by 1048576 with two decimals, so 3145728 logs as
    /// allocMb=3.00.
    /// </summary>
    public static string BuildBindDoneLog(string isoNow, int epoch, long uiMs, long totalMs, long allocBytes) =>
        System.FormattableString.Invariant(
            $"[{isoNow}] prepare-first-surface bind done epoch={epoch} uiMs={uiMs} totalMs={totalMs} allocMb={allocBytes / 1048576d:F2} allocKind=perThread");
}
