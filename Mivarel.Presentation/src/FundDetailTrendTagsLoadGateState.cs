/*
 * Holds at most one CancellationTokenSource for the tag strip's async load. Restart cancels and
 * disposes the previous source before issuing a fresh token, so only the latest load's token stays
 * live. CancelAndClear and Dispose cancel without replacing it, which leaves IsArmed false.
 */
using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情窗口标签条异步加载的取消门闩。
/// </summary>
public sealed class FundDetailTrendTagsLoadGateState : IDisposable
{
    private CancellationTokenSource? _cts;

    public bool IsArmed => _cts is not null;

    public CancellationToken Restart()
    {
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        return _cts.Token;
    }

    public void CancelAndClear()
    {
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;
    }

    public void Dispose()
    {
        CancelAndClear();
    }
}
