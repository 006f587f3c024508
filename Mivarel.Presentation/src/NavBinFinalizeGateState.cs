/*
 * Holds the pending-finalize latch as an int, using Volatile reads and writes so a set on one
 * thread is seen by others; 1 means pending.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 安装完成「待收尾」门闩。
/// </summary>
public sealed class NavBinFinalizeGateState
{
    private int _pending;

    public bool IsPending => Volatile.Read(ref _pending) != 0;

    public void MarkPending() => Volatile.Write(ref _pending, 1);

    public void ClearPending() => Volatile.Write(ref _pending, 0);

    /// <summary>切换/清除 resident 或工作区状态时丢弃待收尾标记。</summary>
    public void Clear() => ClearPending();
}
