/*
 * Holds scroll-rail interaction state: scroll-bar sync flags, drag flags, pending and last applied
 * offsets, a suppression tick and a refresh version. Only the version goes through Volatile and
 * Interlocked. A caller can keep the value returned by BumpRefreshVersion and later pass it to
 * MatchesRefreshVersion to learn whether another bump or a Clear has happened in between. The
 * reset methods nest: Clear calls ClearDragFlags, which calls ClearPending.
 */
namespace Mivarel.Presentation;

public sealed class LegacyBoardRailInteractionState
{
    private long _refreshVersion;

    public long RefreshVersion
    {
        get => Volatile.Read(ref _refreshVersion);
        set => Volatile.Write(ref _refreshVersion, value);
    }

    public bool SyncingHorizontalScrollBar { get; set; }

    public bool SyncingVerticalScrollBar { get; set; }

    public bool SyncingHeaderBodyHorizontalScroll { get; set; }

    public int DbgRailCount { get; set; }

    public double? LastLiveRailAppliedOffset { get; set; }

    public long RailSuppressUntilTick { get; set; }

    public bool RailPointerDragging { get; set; }

    public double? PendingRailOffset { get; set; }

    public bool RailRenderHooked { get; set; }

    public bool HorizontalRailDragging { get; set; }

    public double? PendingHorizontalOffset { get; set; }

    public bool RailPointersWired { get; set; }

    /// <summary>
    /// 与 legacy <c>_railPointerDragging || _pendingRailOffset.has_value()</c> 一致。
    /// </summary>
    public bool IsRailDraggingOrPending => RailPointerDragging || PendingRailOffset is not null;

    /// <summary>
    /// Interlocked.Increment returns the new value, so 4 becomes 5 and 5 comes back; the caller can
    /// keep that result as its token without reading the property again.
    /// </summary>
    public long BumpRefreshVersion() => Interlocked.Increment(ref _refreshVersion);

    public bool MatchesRefreshVersion(long version) => version == RefreshVersion;

    public void ClearPending()
    {
        PendingRailOffset = null;
        PendingHorizontalOffset = null;
        LastLiveRailAppliedOffset = null;
    }

    public void ClearDragFlags()
    {
        RailPointerDragging = false;
        HorizontalRailDragging = false;
        // Ending a drag also drops the pending offsets, which makes IsRailDraggingOrPending false.
        ClearPending();
    }

    /// <summary>
    /// Bumps the version instead of resetting it, so a version captured before Clear no longer
    /// matches.
    /// </summary>
    public void Clear()
    {
        BumpRefreshVersion();
        SyncingHorizontalScrollBar = false;
        SyncingVerticalScrollBar = false;
        SyncingHeaderBodyHorizontalScroll = false;
        DbgRailCount = 0;
        RailSuppressUntilTick = 0;
        RailRenderHooked = false;
        RailPointersWired = false;
        ClearDragFlags();
    }
}
