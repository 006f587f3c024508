/*
 * Holds the detail page's cached manager profile for one fund, with its load time, highlight key
 * and failure flag. Set stores a successful load and resets LoadFailed. Invalidate drops the fund
 * code, snapshot and time but keeps HighlightKey and LoadFailed; Clear resets those two as well.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>详情页独立缓存 · 当前 fund 经理信息 · 详情页可独立刷新 · 不耦合其他口径。</summary>
public sealed class FundDetailManagerProfileCacheState
{
    public string FundCode { get; set; } = string.Empty;

    public FundManagerProfileSnapshot? Snapshot { get; set; }

    /// <summary>经理信息加载时间。</summary>
    public DateTimeOffset LoadedAt { get; set; }

    public string? HighlightKey { get; set; }

    public bool LoadFailed { get; set; }

    public bool HasSnapshot => Snapshot is not null;

    public bool MatchesFund(string fundCode) =>
        !string.IsNullOrWhiteSpace(fundCode) &&
        string.Equals(FundCode, fundCode, StringComparison.OrdinalIgnoreCase);

    public void Set(string fundCode, FundManagerProfileSnapshot snapshot, DateTimeOffset loadedAt)
    {
        // A null code is stored as empty, which MatchesFund never matches because it rejects blank
        // codes.
        FundCode = fundCode ?? string.Empty;
        Snapshot = snapshot;
        LoadedAt = loadedAt;
        LoadFailed = false;
    }

    public void Invalidate()
    {
        FundCode = string.Empty;
        Snapshot = null;
        LoadedAt = default;
    }

    /// <summary>fund 切换 · 经理信息缓存丢弃 · 不跨 fund 误展示。</summary>
    public void Clear()
    {
        Invalidate();
        HighlightKey = null;
        LoadFailed = false;
    }
}
