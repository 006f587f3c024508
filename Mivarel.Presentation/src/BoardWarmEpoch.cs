using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// Warm wait/late-write invalidation token. Invalidate on trim, timeout, epoch switch.
/// </summary>
public sealed class BoardWarmEpoch
{
    private int _current;

    public int Capture() => Volatile.Read(ref _current);

    /// <summary>
    /// Returns the new value. Every token captured earlier stops being current.
    /// </summary>
    public int Invalidate() => Interlocked.Increment(ref _current);

    /// <summary>
    /// Volatile read, so a check on another thread sees the latest invalidation.
    /// </summary>
    public bool IsCurrent(int epoch) => Volatile.Read(ref _current) == epoch;
}
