/*
 * Holds one fund's rating detail snapshot with its load time and a failure flag. It matches fund
 * codes ignoring case, and a blank code never matches.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情页「评级条 + 持仓」Rating 详情缓存（非 UI 平台类型）。
/// </summary>
public sealed class FundDetailRatingDetailCacheState
{
    public string FundCode { get; set; } = string.Empty;

    public FundRatingDetailSnapshot Snapshot { get; set; }

    public DateTimeOffset LoadedAt { get; set; }

    public bool LoadFailed { get; set; }

    public bool HasSnapshot => Snapshot is not null;

    public bool MatchesFund(string fundCode) =>
        !string.IsNullOrWhiteSpace(fundCode)
        && string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    public void Set(string fundCode, FundRatingDetailSnapshot snapshot, DateTimeOffset loadedAt)
    {
        FundCode = fundCode ?? string.Empty;
        Snapshot = snapshot;
        LoadedAt = loadedAt;
        LoadFailed = false;
    }

    /// <summary>
    /// Drops the fund and snapshot but keeps LoadFailed. Clear also resets that flag, and Set
    /// always clears it.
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
