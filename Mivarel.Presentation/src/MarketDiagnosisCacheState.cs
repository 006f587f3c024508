using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>Diagnosis band: EMA 体检结论 + policy news fetch cache (ordering only; no UI refresh).</summary>
public sealed class MarketDiagnosisCacheState
{
    private int _fetchVersion;

    public MarketEmaConclusionSnapshot? EmaConclusion { get; set; }

    public PolicyNewsSnapshot? PolicyNews { get; set; }

    /// <summary>
    /// Volatile access lets a background fetch read the version that the UI thread set.
    /// </summary>
    public int FetchVersion
    {
        get => Volatile.Read(ref _fetchVersion);
        set => Volatile.Write(ref _fetchVersion, value);
    }

    public DateTimeOffset FetchedAtUtc { get; set; }

    public DateTimeOffset EmaBehindForceRefreshAtUtc { get; set; }

    public bool HasEma => EmaConclusion is not null;

    public bool HasPolicyNews => PolicyNews is not null;

    /// <summary>
    /// Take a fresh version before starting a fetch and compare it with MatchesFetchVersion when
    /// results arrive, so a result from a superseded fetch can be dropped.
    /// </summary>
    public int BumpFetchVersion()
        => Interlocked.Increment(ref _fetchVersion);

    public bool MatchesFetchVersion(int version)
        => version == FetchVersion;

    public void ClearPayload()
    {
        EmaConclusion = null;
        PolicyNews = null;
    }

    /// <summary>
    /// Clearing advances the version, so a fetch started before the clear no longer matches.
    /// </summary>
    public void Clear()
    {
        ClearPayload();
        BumpFetchVersion();
        FetchedAtUtc = default;
        EmaBehindForceRefreshAtUtc = default;
    }
}
