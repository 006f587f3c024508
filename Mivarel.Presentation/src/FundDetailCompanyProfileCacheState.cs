/*
 * Lets the detail view check whether a cached profile snapshot belongs to the fund now shown. Set
 * records a load, Invalidate drops it but keeps the failure flag, and Clear resets everything.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Holds the most recently loaded company profile together with the fund it belongs to.
/// </summary>
public sealed class FundDetailCompanyProfileCacheState
{
    public string FundCode { get; set; } = string.Empty;

    public FundCompanyProfileSnapshot? Snapshot { get; set; }

    public DateTimeOffset LoadedAt { get; set; }

    public bool LoadFailed { get; set; }

    public bool HasSnapshot => Snapshot is not null;

    /// <summary>
    /// The comparison ignores case, and a blank argument never matches, so after Invalidate no fund
    /// matches.
    /// </summary>
    public bool MatchesFund(string? fundCode) =>
        !string.IsNullOrWhiteSpace(fundCode) && string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A null snapshot still matches its fund, but HasSnapshot is then false.
    /// </summary>
    public void Set(string fundCode, FundCompanyProfileSnapshot? snapshot, DateTimeOffset loadedAt)
    {
        FundCode = fundCode ?? string.Empty;
        Snapshot = snapshot;
        LoadedAt = loadedAt;
        LoadFailed = false;
    }

    /// <summary>
    /// Leaves LoadFailed unchanged. Clear resets it as well.
    /// </summary>
    public void Invalidate()
    {
        FundCode = string.Empty;
        Snapshot = null;
        LoadedAt = default;
    }

    public void Clear()
    {
        Invalidate();
        LoadFailed = false;
    }
}
