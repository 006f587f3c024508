/*
 * Defines the rules for activating a board section without reloading data, plus a per-thread probe
 * that counts forbidden side effects while an activation runs. BoardHotWarmPair reports readiness
 * by passing both surfaces' sources to IsDualWarmReady. CanWarmActivate decides a section switch
 * by checking, in order, whether the target has a source, what kind of section it is, and whether
 * the warm pipeline is ready with a binary face. The probe's counters move only while an activate
 * scope is open on the current thread, and they are zeroed when the outermost scope opens and
 * again when it closes. Callers must therefore read ViolationCount before disposing the scope.
 */
namespace Mivarel.Application.NavStore;

/// <summary>
/// Resolved NavBoardSnapshot together with the source it was warmed from.
/// </summary>
public sealed record BoardHotWarmSurface(NavBoardSnapshot Snapshot, BoardHotWarmSource Source);

/// <summary>Hot L/M dual surface for bootstrap / promotion (L face = latest sibling, M = money sibling).</summary>
public sealed record BoardHotWarmPair(BoardHotWarmSurface LatestSurface, BoardHotWarmSurface MoneySurface)
{
    public NavBoardSnapshot Latest => LatestSurface.Snapshot;

    public NavBoardSnapshot Money => MoneySurface.Snapshot;

    /// <summary>
    /// Both has-source flags are fixed to true, so the result depends only on whether each
    /// surface's source is BinaryPackage. A pair with one non-binary face is not binary.
    /// </summary>
    public bool IsBinary => BoardSessionWarmContract.IsDualWarmReady(
        latestHasSource: true,
        latestBinary: LatestSurface.Source == BoardHotWarmSource.BinaryPackage,
        moneyHasSource: true,
        moneyBinary: MoneySurface.Source == BoardHotWarmSource.BinaryPackage);
}

/// <summary>Purpose: [BOARD] side-switch activation purity contract; no I/O.</summary>
public static class BoardSessionWarmContract
{
    public static bool IsHotBoardSection(LegacyBoardSection section) =>
        section is LegacyBoardSection.LatestNav or LegacyBoardSection.MoneyNav;

    public static bool IsDualWarmReady(bool latestHasSource, bool latestBinary, bool moneyHasSource, bool moneyBinary) =>
        latestHasSource && latestBinary && moneyHasSource && moneyBinary;

    public static bool IsFaceWarmEligible(bool hasSource, bool isBinarySource) => hasSource && isBinarySource;

    /// <summary>
    /// For example, FavoriteFunds with a source returns false. LatestNav with a ready pipeline
    /// returns true unless the caller passes faceIsBinarySource as false, because that argument
    /// defaults to true.
    /// </summary>
    public static bool CanWarmActivate(bool warmPipelineReady, LegacyBoardSection section, bool targetHasSource, bool faceIsBinarySource = true)
    {
        if (!targetHasSource)
            return false;

        // RealtimeValue is accepted before any pipeline or binary check, so it can activate even
        // while the warm pipeline is not ready.
        if (section == LegacyBoardSection.RealtimeValue)
            return true;

        if (!IsHotBoardSection(section))
            return false;

        return warmPipelineReady && faceIsBinarySource;
    }

    public static bool IsFavoriteBoardSection(LegacyBoardSection section) =>
        section is LegacyBoardSection.FavoriteFunds or LegacyBoardSection.MoneyFavoriteFunds;

    /// <summary>
    /// These operation names are only a listing. None of the contract's methods read them.
    /// </summary>
    public static IReadOnlyList<string> AllowedActivateOperations { get; } =
    [
        "UpdateCurrentSection",
        "RestoreRankSortStateRef",
        "FlipViewportVisibility",
        "EnsureViewportBound",
        "FlipHeaderOpacity",
        "SwitchSnapshotHeaderFace",
        "SetSectionBarSelected",
        "ApplyCachedRankSortIcons",
        "WriteDiagLog"
    ];

    public static IReadOnlyList<string> ForbiddenActivateOperations { get; } =
    [
        "LoadBoardAsync",
        "ApplyBoardFiltersToCache",
        "StableCollectionUpdater.Replace",
        "MutateSharedHeaderText",
        "RefreshCompanyList",
        "RefreshHotItems",
        "RenderTargetBitmapCapture",
        "EnqueueScrollChromeSyncOnClick",
        "IdleRefilterOnClick",
        "BindViewportRowsOnActivate",
        "ShowLoadingOnOpen",
        "ForcedRefreshOnOpen"
    ];
}

/// <summary>
/// Volatile assertion probe for <see cref="BoardSessionWarmContract"/> activate purity.
/// Banned-op instrumentation marks must run without data/DF/network I/O.
/// </summary>
public static class BoardShellActivateProbe
{
    /// <summary>
    /// Each thread gets its own depth and counters. A scope opened on one thread is invisible to
    /// Notify calls made on another, even though access goes through Interlocked and Volatile.
    /// </summary>
    [ThreadStatic]
    private static int _activateDepth;

    [ThreadStatic]
    private static int _replaceCountDuringActivate;

    [ThreadStatic]
    private static int _headerMutationCountDuringActivate;

    [ThreadStatic]
    private static int _headerOpacityFlipCountDuringActivate;

    [ThreadStatic]
    private static int _itemsSourceRebindCountDuringActivate;

    [ThreadStatic]
    private static int _readCountDuringActivate;

    public static bool IsInsideActivate => Volatile.Read(ref _activateDepth) > 0;

    public static int ReplaceCountDuringActivate => Volatile.Read(ref _replaceCountDuringActivate);

    public static int HeaderMutationCountDuringActivate => Volatile.Read(ref _headerMutationCountDuringActivate);

    public static int HeaderOpacityFlipCountDuringActivate => Volatile.Read(ref _headerOpacityFlipCountDuringActivate);

    public static int ItemsSourceRebindCountDuringActivate => Volatile.Read(ref _itemsSourceRebindCountDuringActivate);

    public static int ReadCountDuringActivate => Volatile.Read(ref _readCountDuringActivate);

    /// <summary>
    /// Header opacity flips are counted but left out of this sum. For example, 1 replace, 2 reads
    /// and 3 opacity flips give 3.
    /// </summary>
    public static int ViolationCount =>
        ReplaceCountDuringActivate
        + HeaderMutationCountDuringActivate
        + ItemsSourceRebindCountDuringActivate
        + ReadCountDuringActivate;

    public static IDisposable BeginActivate()
    {
        // Only the transition from depth 0 to 1 resets the counters. A nested BeginActivate
        // therefore keeps adding to the outer scope's tallies.
        if (Interlocked.Increment(ref _activateDepth) == 1)
        {
            Interlocked.Exchange(ref _replaceCountDuringActivate, 0);
            Interlocked.Exchange(ref _headerMutationCountDuringActivate, 0);
            Interlocked.Exchange(ref _headerOpacityFlipCountDuringActivate, 0);
            Interlocked.Exchange(ref _itemsSourceRebindCountDuringActivate, 0);
            Interlocked.Exchange(ref _readCountDuringActivate, 0);
        }

        return new ActivateScope();
    }

    public static void NotifyReplace()
    {
        // A call made outside any activate scope is ignored, so ordinary mutations never count as
        // violations.
        if (Volatile.Read(ref _activateDepth) <= 0)
            return;

        Interlocked.Increment(ref _replaceCountDuringActivate);
    }

    public static void NotifyHeaderMutation()
    {
        if (Volatile.Read(ref _activateDepth) <= 0)
            return;

        Interlocked.Increment(ref _headerMutationCountDuringActivate);
    }

    public static void NotifyHeaderOpacityFlip()
    {
        if (Volatile.Read(ref _activateDepth) <= 0)
            return;

        Interlocked.Increment(ref _headerOpacityFlipCountDuringActivate);
    }

    public static void NotifyItemsSourceRebind()
    {
        if (Volatile.Read(ref _activateDepth) <= 0)
            return;

        Interlocked.Increment(ref _itemsSourceRebindCountDuringActivate);
    }

    public static void NotifyRead()
    {
        if (Volatile.Read(ref _activateDepth) <= 0)
            return;

        Interlocked.Increment(ref _readCountDuringActivate);
    }

    private sealed class ActivateScope : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            // This guard makes a repeated Dispose a no-op. Without it, disposing twice would
            // decrement the depth again and could end an enclosing scope early.
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
                return;

            // The counters are zeroed when the outermost scope closes, so reading them after the
            // using block yields 0.
            if (Interlocked.Decrement(ref _activateDepth) == 0)
            {
                Interlocked.Exchange(ref _replaceCountDuringActivate, 0);
                Interlocked.Exchange(ref _headerMutationCountDuringActivate, 0);
                Interlocked.Exchange(ref _headerOpacityFlipCountDuringActivate, 0);
                Interlocked.Exchange(ref _itemsSourceRebindCountDuringActivate, 0);
                Interlocked.Exchange(ref _readCountDuringActivate, 0);
            }
        }
    }
}
