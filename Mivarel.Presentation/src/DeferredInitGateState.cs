using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// Tracks deferred init gates and a one-shot schedule flag for post-launch work.
/// </summary>
public sealed class DeferredInitGateState
{
    /// <summary>
    /// Uses int rather than bool so Interlocked can swap it atomically; 1 means scheduled.
    /// </summary>
    private int _scheduled;

    public bool CriticalPathDone { get; set; }

    public bool BackendEndpointRefreshWired { get; set; }

    public bool RemoteStatusLoaded { get; set; }

    /// <summary>
    /// Only the first caller since the last Clear gets true, even across threads.
    /// </summary>
    public bool TrySchedule()
    {
        return Interlocked.Exchange(ref _scheduled, 1) == 0;
    }

    public bool IsScheduled => Volatile.Read(ref _scheduled) != 0;

    /// <summary>
    /// The three gates are plain properties and are not reset atomically with the flag; after
    /// Clear, scheduling can happen again.
    /// </summary>
    public void Clear()
    {
        CriticalPathDone = false;
        BackendEndpointRefreshWired = false;
        RemoteStatusLoaded = false;
        Interlocked.Exchange(ref _scheduled, 0);
    }
}
