/*
 * Version counter for trend-view loads. Bump increments atomically and returns the new number to
 * the load that called it. When the load finishes, Matches reports whether any later Bump has
 * happened, so stale results can be discarded.
 */
using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情走势区「右键切换视图」异步加载的版本门闩。
/// </summary>
public sealed class FundDetailTrendViewTabLoadVersionState
{
    private int _version;

    public int Current => Volatile.Read(ref _version);

    /// <summary>发起新加载任务，使之前的异步回写失效。</summary>
    public int Bump()
    {
        return Interlocked.Increment(ref _version);
    }

    public bool Matches(int version)
    {
        return version == Current;
    }
}
