namespace Mivarel.Presentation;

/// <summary>
/// 单航标志位：以 <see cref="Interlocked.CompareExchange(ref int,int,int)"/> 防重入；
/// 状态在本类型内集中，调用方只走 TryEnter/Exit。
/// </summary>
public sealed class SingleFlightGateState
{
    int _gate;

    public bool IsEntered => Volatile.Read(ref _gate) != 0;

    /// <summary>
    /// Only the caller that swaps 0 to 1 gets true; concurrent callers all see 1 and are turned
    /// away.
    /// </summary>
    public bool TryEnter() => Interlocked.CompareExchange(ref _gate, value: 1, comparand: 0) == 0;

    /// <summary>
    /// Exit unconditionally reopens the gate, so call it only after a successful TryEnter.
    /// </summary>
    public void Exit() => Interlocked.Exchange(ref _gate, value: 0);

    /// <summary>语义同 <see cref="Exit"/>。</summary>
    public void Clear() => Exit();
}
