/*
 * Keeps shared warm-shell state: a ready flag whose Generation rises by one on every MarkReady, a
 * one-slot pending handoff pair with its epoch, the last activate tick, and a gate that admits one
 * caller at a time. Each successful TryEnterPipeline needs a matching ExitPipeline. Clear resets
 * all of it and also releases the gate.
 */
using System.Threading;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 进程内全局壳体 warm（MainWindow 与 BoardTransitionWindow 不同实例共享）。
/// </summary>
public sealed class BoardShellWarmState
{
    /// <summary>
    /// 0 means free and 1 means held; it is only changed through Interlocked, so exactly one
    /// concurrent TryEnterPipeline sees 0 and wins.
    /// </summary>
    private int _pipelineGate;

    /// <summary>
    /// true：双 Tab 已 paint 且非 CodeMatrix；跨窗口 Activate 可 domain-swap + 数据 handoff。
    /// </summary>
    public bool Ready { get; set; }

    public int Generation { get; set; }

    public BoardHotWarmPair PendingHandoffPair { get; set; }

    public int PendingHandoffEpoch { get; set; }

    public long LastActivateTick { get; set; }

    public bool TryEnterPipeline() => Interlocked.CompareExchange(ref _pipelineGate, 1, 0) == 0;

    public void ExitPipeline() => Interlocked.Exchange(ref _pipelineGate, 0);

    public void MarkReady()
    {
        Ready = true;
        Generation++;
    }

    public void MarkCold() => Ready = false;

    public void SetPendingHandoff(BoardHotWarmPair pair, int epoch)
    {
        PendingHandoffPair = pair;
        PendingHandoffEpoch = epoch;
    }

    public bool TryTakePendingHandoff(out BoardHotWarmPair? pair, out int epoch)
    {
        pair = PendingHandoffPair;
        epoch = PendingHandoffEpoch;
        if (pair is null)
        {
            return false;
        }

        // Only the pair is cleared, and the epoch keeps its value, so the handoff is taken at most
        // once.
        PendingHandoffPair = null;
        return true;
    }

    public void ClearPendingHandoff()
    {
        PendingHandoffPair = null;
        PendingHandoffEpoch = 0;
    }

    public void Clear()
    {
        Ready = false;
        Generation = 0;
        LastActivateTick = 0;
        ClearPendingHandoff();
        ExitPipeline();
    }
}
