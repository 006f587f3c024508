/*
 * Caches one fund-and-year holdings snapshot, plus a load version counter that is read and bumped
 * atomically, apart from the cached data. MatchesFundYear needs the same year and a non-blank code
 * that is equal ignoring case.
 */
using System.Threading;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情页「重仓透视」Rating 详情缓存（非 UI 平台类型）。
/// </summary>
public sealed class FundDetailRatingHoldingsCacheState
{
    private int _loadVersion;

    public string FundCode { get; set; } = string.Empty;

    public int Year { get; set; }

    public FundRatingHoldingsSnapshot Snapshot { get; set; }

    public DateTimeOffset LoadedAt { get; set; }

    public int LoadVersion => Volatile.Read(ref _loadVersion);

    public bool HasSnapshot => Snapshot is not null;

    /// <summary>
    /// Returns the new version, after which a result tagged with an older version fails
    /// MatchesLoadVersion.
    /// </summary>
    public int BumpLoadVersion() => Interlocked.Increment(ref _loadVersion);

    public bool MatchesLoadVersion(int version) => version == LoadVersion;

    public bool MatchesFundYear(string fundCode, int year) =>
        year == Year
        && !string.IsNullOrWhiteSpace(fundCode)
        && string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    public void Set(string fundCode, int year, FundRatingHoldingsSnapshot snapshot, DateTimeOffset loadedAt)
    {
        FundCode = fundCode ?? string.Empty;
        Year = year;
        Snapshot = snapshot;
        LoadedAt = loadedAt;
    }

    /// <summary>
    /// Leaves the load version untouched, as does Clear.
    /// </summary>
    public void Invalidate()
    {
        FundCode = string.Empty;
        Year = 0;
        Snapshot = null;
        LoadedAt = default;
    }

    public void Clear() => Invalidate();
}
