/*
 * Holds startup state: a gate that lets only one caller at a time enter foundation bootstrap, a
 * pending flag for activation refresh, the latest progress snapshot waiting for an overlay flush,
 * and window-placement flags. The two int fields are accessed only through Interlocked and
 * Volatile. The auto-properties have no synchronization.
 */
using System.Threading;

namespace Mivarel.Presentation;

public sealed class MainStartupSessionState
{
    private int _foundationBootstrapGate;
    private int _activationRefreshPending;

    public StartupProgressSnapshot? PendingProgress { get; set; }

    public bool ProgressOverlayFlushScheduled { get; set; }

    public bool ManagedByStartupLayer { get; set; }

    public bool AllowPersistWindowPlacement { get; set; }

    public bool UiAppearanceLoadedForPlacement { get; set; }

    /// <summary>
    /// Returns true only for the caller that flips the gate from 0 to 1. Later callers get false
    /// until ExitFoundationBootstrap resets the gate.
    /// </summary>
    public bool TryEnterFoundationBootstrap() =>
        Interlocked.CompareExchange(ref _foundationBootstrapGate, 1, 0) == 0;

    public void ExitFoundationBootstrap() =>
        Interlocked.Exchange(ref _foundationBootstrapGate, 0);

    public bool IsActivationRefreshPending =>
        Volatile.Read(ref _activationRefreshPending) == 1;

    public void MarkActivationRefreshPending() =>
        Volatile.Write(ref _activationRefreshPending, 1);

    public void ClearActivationRefreshPending() =>
        Volatile.Write(ref _activationRefreshPending, 0);

    public void ClearProgressOverlay()
    {
        PendingProgress = null;
        ProgressOverlayFlushScheduled = false;
    }

    public void Clear()
    {
        // Clear also reopens the bootstrap gate, so the next TryEnterFoundationBootstrap succeeds.
        ExitFoundationBootstrap();
        ClearActivationRefreshPending();
        ClearProgressOverlay();
        ManagedByStartupLayer = false;
        AllowPersistWindowPlacement = false;
        UiAppearanceLoadedForPlacement = false;
    }
}
