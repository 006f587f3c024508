/*
 * Attributes a stall to a phase. Once any phase has run, a current phase that is neither open in
 * the stall window nor idle is reported as stale, with its own age. Otherwise the current phase
 * and its age are reported.
 */
namespace Mivarel.Presentation;

/// <summary>账号页停滞归因：当前 Phase 与「无 UI 阶段」时的 stale 口径（纯展示层，无 WPF/Timer 依赖）。</summary>
public static class AccountTabStallPhasePresenter
{
    public readonly record struct Attribution(bool IsStale, string? PhaseLabel, long PhaseMs, string? StalePhase, long StaleMs);

    /// <param name="phaseInWindow">停滞段内是否已有未闭合 Phase。</param>
    /// <param name="phaseSeq">0 表示本会话尚未进入过任何账户 Tab Phase。</param>
    public static Attribution Resolve(bool phaseInWindow, long phaseSeq, string? currentPhase, long nowTick, long phaseTick)
    {
        var idle = AccountTabIdlePhasePresenter.IsIdle(currentPhase);
        var isStale = !phaseInWindow && phaseSeq > 0 && !idle;
        var stalePhase = isStale ? currentPhase : null;
        var staleMs = isStale ? nowTick - phaseTick : -1L;
        var phaseLabel = isStale ? "(stale)" : currentPhase;
        // -1 marks an age that is not available. phaseSeq 0 gives -1 even when not stale, and a
        // stale result moves the age into StaleMs under the label (stale).
        var phaseMs = phaseSeq == 0 || isStale ? -1L : nowTick - phaseTick;
        return new Attribution(isStale, phaseLabel, phaseMs, stalePhase, staleMs);
    }
}
