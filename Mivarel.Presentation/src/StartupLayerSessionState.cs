using System.Threading;

namespace Mivarel.Presentation;

/// <summary>Startup layer lifecycle session state (main window). Mutable facts for handoff and deferred resize.</summary>
public sealed class StartupLayerSessionState
{
    /// <summary>
    /// Set while main content is collapsed for the login handoff; Clear resets it to false.
    /// </summary>
    public bool MainContentCollapsedForLogin { get; set; }

    /// <summary>Off-screen park X captured when startup layer mounts (DIP). Used to detect A-route moves.</summary>
    public int OffscreenParkX { get; set; } = int.MinValue;

    public bool StartupParkedOffscreen { get; set; }

    /// <summary>Monotonic realize generation; stale deferred callbacks must match this token.</summary>
    private long _firstScreenRealizeGeneration;

    /// <summary>
    /// Read with Volatile so a deferred callback on another thread sees the latest bump.
    /// </summary>
    public long FirstScreenRealizeGeneration
        => Volatile.Read(ref _firstScreenRealizeGeneration);

    /// <summary>Target main window size captured at login / resize-before-realize time (DIP).</summary>
    public double HandoffTargetDipWidth { get; set; }

    public double HandoffTargetDipHeight { get; set; }

    /// <summary>Environment.TickCount64 when instant resize was captured; stale callbacks compare to avoid wrong-session resize.</summary>
    public long InstantResizeTick { get; set; }

    public bool StartupHandoffBackgroundReplaced { get; set; }

    public bool StartupLayerMounted { get; set; }

    /// <summary>
    /// Each bump invalidates every token handed out earlier; a callback holding an older value must
    /// not act.
    /// </summary>
    public long BumpFirstScreenRealizeGeneration()
        => Interlocked.Increment(ref _firstScreenRealizeGeneration);

    /// <summary>
    /// Clear advances the generation, so a token captured before Clear no longer matches.
    /// </summary>
    public bool MatchesFirstScreenRealizeGeneration(long generation)
        => generation == FirstScreenRealizeGeneration;

    public void SetHandoffTargetDip(double width, double height)
    {
        HandoffTargetDipWidth = width;
        HandoffTargetDipHeight = height;
    }

    /// <summary>
    /// Also zeroes InstantResizeTick, so a stale callback comparing ticks no longer matches this
    /// session's capture.
    /// </summary>
    public void ClearHandoffTargetDip()
    {
        HandoffTargetDipWidth = 0;
        HandoffTargetDipHeight = 0;
        InstantResizeTick = 0;
    }

    /// <summary>
    /// Resets every fact to its initial value, including OffscreenParkX back to the int.MinValue
    /// sentinel, and advances the generation so earlier tokens stop matching.
    /// </summary>
    public void Clear()
    {
        MainContentCollapsedForLogin = false;
        HandoffTargetDipWidth = 0;
        HandoffTargetDipHeight = 0;
        InstantResizeTick = 0;
        StartupHandoffBackgroundReplaced = false;
        StartupLayerMounted = false;
        OffscreenParkX = int.MinValue;
        StartupParkedOffscreen = false;
        BumpFirstScreenRealizeGeneration();
    }
}
