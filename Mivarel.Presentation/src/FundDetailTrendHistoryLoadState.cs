namespace Mivarel.Presentation;

/// <summary>
/// Background-load gates for the detail trend chart (latest page / near-boundary older pages).
/// </summary>
public sealed class FundDetailTrendHistoryLoadState
{
    /// <summary>
    /// Bumped on each new window or fund; a finished older-page load whose captured generation no
    /// longer matches belongs to a superseded series and should be dropped.
    /// </summary>
    private int _olderPageGeneration;

    /// <summary>Last load completed without usable local history; blank UI only, not a remote trigger.</summary>
    public bool LoadFailed { get; set; }

    public bool Empty { get; set; }

    /// <summary>Older-page paging start bound for the active series (0 = open-ended/unknown).</summary>
    public int SetupFromYmd { get; set; }

    /// <summary>Oldest trade date already applied to the chart (0 = window/series has not run paging yet).</summary>
    public int EarliestLoadedYmd { get; set; }

    /// <summary>An older-page background load is already issued for the current window.</summary>
    public bool OlderInFlight { get; set; }

    public bool FullyLoaded { get; set; }

    /// <summary>
    /// Read and incremented atomically because background loads check the generation from other
    /// threads.
    /// </summary>
    public int OlderPageGeneration => Volatile.Read(in _olderPageGeneration);

    public int BumpOlderPageGeneration() => Interlocked.Increment(ref _olderPageGeneration);

    public bool MatchesOlderPageGeneration(int generation) => generation == OlderPageGeneration;

    public void ResetSeriesFlags()
    {
        LoadFailed = false;
        Empty = false;
        SetupFromYmd = 0;
        EarliestLoadedYmd = 0;
        OlderInFlight = false;
        FullyLoaded = false;
    }

    /// <summary>
    /// Exactly one of Empty and LoadFailed ends up set, depending on whether the source returned no
    /// rows or failed.
    /// </summary>
    public void MarkUnavailable(bool isEmpty)
    {
        Empty = isEmpty;
        LoadFailed = !isEmpty;
    }

    /// <summary>
    /// Resetting EarliestLoadedYmd to 0 makes TryResolveOlderPage return false until the first page
    /// reports its oldest date.
    /// </summary>
    public void BeginSetup(int setupFromYmd)
    {
        SetupFromYmd = setupFromYmd;
        EarliestLoadedYmd = 0;
        FullyLoaded = false;
    }

    public void ClearUnavailableFlags()
    {
        LoadFailed = false;
        Empty = false;
    }
}
