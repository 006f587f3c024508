/*
 * Decides whether the board shell session may be marked warm-ready, and formats the skip and ready
 * probes. Evaluate returns the first gate that fails, in this order: stale epoch, a missing latest
 * or money source, the dual-warm check in BoardSessionWarmContract, and then already ready. Only
 * when every gate passes does it return MarkReady.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// <c>MarkBoardShellSessionWarmReady</c> 门闸与探针文案（Windows MainWindow.BoardShell）。
/// </summary>
public static class BoardShellWarmReadyMarkPresenter
{
    public static BoardShellWarmReadyMarkDecision Evaluate(
        bool epochCurrent,
        bool latestHasSource,
        bool moneyHasSource,
        bool latestBinary,
        bool moneyBinary,
        bool alreadyReady)
    {
        if (!epochCurrent)
        {
            return BoardShellWarmReadyMarkDecision.SkipStaleEpoch;
        }

        // Missing sources are checked before the binary check, so a session that lacks a source
        // gets SkipMissingSource even if its binary flags would also fail.
        if (!latestHasSource || !moneyHasSource)
        {
            return BoardShellWarmReadyMarkDecision.SkipMissingSource;
        }

        // Unlike the handoff gate, this step hands the binary decision to
        // BoardSessionWarmContract.IsDualWarmReady and passes it the source flags as well.
        if (!BoardSessionWarmContract.IsDualWarmReady(latestHasSource, latestBinary, moneyHasSource, moneyBinary))
        {
            return BoardShellWarmReadyMarkDecision.SkipNonBinary;
        }

        if (alreadyReady)
        {
            return BoardShellWarmReadyMarkDecision.SkipAlreadyReady;
        }

        return BoardShellWarmReadyMarkDecision.MarkReady;
    }

    /// <summary>
    /// Both binary flags print as 1 or 0, so the skip line shows which side was not binary.
    /// </summary>
    public static string BuildSkipNonBinaryLog(int epoch, bool latestBinary, bool moneyBinary) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-shell-warm-skip source=non-binary-requires-dual-binary epoch={epoch} latestBinary={(latestBinary ? 1 : 0)} moneyBinary={(moneyBinary ? 1 : 0)}");

    public static string BuildReadyLog(
        int generation,
        int latestDisplayCount,
        int moneyDisplayCount,
        bool latestBinary,
        bool moneyBinary) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-shell-warm-ready gen={generation} latest={latestDisplayCount} money={moneyDisplayCount} " +
            $"latestBinary={(latestBinary ? 1 : 0)} moneyBinary={(moneyBinary ? 1 : 0)}");

    /// <summary>previewed 命中后的小窗口强制 rebind 探针。</summary>
    public static string ForceRebindAfterWarmReadyLog => "board-compare-cache force-rebind after-warm-ready";
}
