/*
 * Decides whether the handoff path may mark the board shell session warm-ready, and formats the
 * matching skip and ready log lines. Evaluate checks its gates in a fixed order and returns the
 * first one that fails: stale epoch, a missing latest or money source, neither side binary, and
 * then already ready.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// <c>MarkBoardShellSessionWarmReadyFromHandoffIfPresented</c> 决策与探针文案（Windows BoardAndFilterHandlers）。
/// </summary>
public static class BoardShellHandoffWarmReadyPresenter
{
    public static BoardShellHandoffWarmReadyDecision Evaluate(
        bool epochCurrent,
        bool latestHasSource,
        bool moneyHasSource,
        bool latestBinary,
        bool moneyBinary,
        bool alreadyReady)
    {
        if (!epochCurrent)
        {
            return BoardShellHandoffWarmReadyDecision.SkipStaleEpoch;
        }

        if (!latestHasSource || !moneyHasSource)
        {
            return BoardShellHandoffWarmReadyDecision.SkipMissingSource;
        }

        // Only one binary side is needed here, so latestBinary=true with moneyBinary=false passes
        // on to the already-ready check.
        if (!latestBinary && !moneyBinary)
        {
            return BoardShellHandoffWarmReadyDecision.SkipNonBinary;
        }

        if (alreadyReady)
        {
            return BoardShellHandoffWarmReadyDecision.SkipAlreadyReady;
        }

        return BoardShellHandoffWarmReadyDecision.MarkReady;
    }

    public static string BuildSkipNonBinaryLog(int epoch) =>
        $"board-shell-warm-skip source=non-binary epoch={epoch} stage=handoff";

    /// <summary>
    /// The bool flags print as 1 or 0, and stage=handoff separates these lines from the warm-ready
    /// lines built by BoardShellWarmReadyMarkPresenter, which lack that field.
    /// </summary>
    public static string BuildReadyLog(
        int generation,
        int latestDisplayCount,
        int moneyDisplayCount,
        bool latestBinary,
        bool moneyBinary,
        bool compareMerged) =>
        $"board-shell-warm-ready gen={generation} latest={latestDisplayCount} money={moneyDisplayCount} " +
        $"latestBinary={(latestBinary ? 1 : 0)} moneyBinary={(moneyBinary ? 1 : 0)} stage=handoff " +
        $"compareMerged={(compareMerged ? 1 : 0)}";
}
