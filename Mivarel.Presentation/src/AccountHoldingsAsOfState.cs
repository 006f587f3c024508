/*
 * Holds the account page's query-date state together with the caches tied to it: the parsed as-of
 * date, a redeem filter flag, provisional assets keyed by a data-key string, an asynchronously
 * resolved picker prefill date, and cached history statistics. The Has* properties report
 * validity. The Clear* methods reset related fields together, and Clear resets everything.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 账户主页「查询日期」已验证状态（纯同步，无磁盘读盘）。
/// 持仓表 / 报表使用同一交易日模型；相对「今日」可为本日、回溯或数据更新后的补录。
/// </summary>
public sealed class AccountHoldingsAsOfState
{
    /// <summary>已解析的查询日 <c>yyyyMMdd</c>；<c>null</c> 表示走今日模式。</summary>
    public int? AsOfYyyymmdd { get; set; }

    /// <summary>仅在与 <see cref="AsOfYyyymmdd"/> 等于今日时仍保留 redeem 过滤。</summary>
    public bool HideRedeem { get; set; }

    /// <summary>按主档即时构建的 provisional 资产缓存。</summary>
    public AccountAssetsState? CachedAssets { get; set; }

    /// <summary>键为已解析查询日 + 账户聚合校验 + 主档版本（须与 <see cref="AssetsCacheDataKeyPresenter"/> 一致）。</summary>
    public string CachedAssetsDataKey { get; set; } = string.Empty;

    /// <summary>异步预解析的 <c>yyyyMMdd</c>；无持久化查询日时供查询日选择器预填。</summary>
    public int? PickerPrefillYyyymmdd { get; set; }

    /// <summary>异步预解析已完成（含无可用值）；避免重复扫持仓聚合。</summary>
    public bool PickerPrefillResolved { get; set; }

    /// <summary>历史统计缓存。</summary>
    public LegacyAccountOverviewStats? HistoryStats { get; set; }

    /// <summary>
    /// A null date, or one not later than 19000101, counts as no valid as-of date.
    /// </summary>
    public bool HasValidAsOf => AsOfYyyymmdd is > 19000101;

    public bool HasCachedAssets => CachedAssets != null;

    public bool HasValidPickerPrefill => PickerPrefillYyyymmdd is > 19000101;

    public bool HasHistoryStats => HistoryStats != null;

    /// <summary>
    /// A blank key never matches. This holds even while CachedAssetsDataKey is empty after a clear,
    /// so an empty key cannot hit a cleared cache.
    /// </summary>
    public bool MatchesCachedDataKey(string dataKey) =>
        !string.IsNullOrWhiteSpace(dataKey) &&
        string.Equals(CachedAssetsDataKey, dataKey, StringComparison.Ordinal);

    public void ClearAsOf() => AsOfYyyymmdd = null;

    /// <summary>
    /// The assets and their key are cleared together, so a stale key cannot match after the assets
    /// are gone.
    /// </summary>
    public void ClearAssetsCache()
    {
        CachedAssets = null;
        CachedAssetsDataKey = string.Empty;
    }

    /// <summary>
    /// Resetting PickerPrefillResolved along with the value allows the asynchronous prefill to run
    /// again.
    /// </summary>
    public void ClearPickerPrefill()
    {
        PickerPrefillYyyymmdd = null;
        PickerPrefillResolved = false;
    }

    public void ClearHistoryStats() => HistoryStats = null;

    public void Clear()
    {
        ClearAsOf();
        HideRedeem = false;
        ClearAssetsCache();
        ClearPickerPrefill();
        ClearHistoryStats();
    }
}
