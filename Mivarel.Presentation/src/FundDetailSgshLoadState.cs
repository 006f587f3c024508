/*
 * Holds the fee table, its loaded flag and the cancellation source of the load in progress.
 * Restart cancels and disposes the previous source before handing out a new token, so an earlier
 * load observes cancellation. Clear and Dispose also drop the data.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public sealed class FundDetailSgshLoadState : IDisposable
{
    private CancellationTokenSource? _cts;

    public FundSgshTable? Table { get; set; }

    public bool Loaded { get; set; }

    /// <summary>
    /// True between a Restart and the next Clear.
    /// </summary>
    public bool IsArmed => _cts is not null;

    public CancellationToken Restart()
    {
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        return _cts.Token;
    }

    public void Clear()
    {
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;
        Table = null;
        Loaded = false;
    }

    public void Dispose() => Clear();
}
