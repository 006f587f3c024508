/*
 * Owns at most one CancellationTokenSource, so each Restart cancels the previous load's token
 * before returning a fresh one; when not armed, Token is CancellationToken.None.
 */
namespace Mivarel.Presentation;

public sealed class PageScopedLoadGateState : IDisposable
{
    private CancellationTokenSource? _cts;

    public bool IsArmed => _cts is not null;

    public CancellationToken Token => _cts?.Token ?? CancellationToken.None;

    public CancellationToken Restart()
    {
        // Cancel comes before Dispose so holders of the old token see cancellation.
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

    public void Dispose() => CancelAndClear();
}
