/*
 * Defines the hot NAV board as two layers: a repository that lists the latest snapshot rows for
 * regular and money funds, and a store that callers query for those same rows. The store adds a
 * lookup by explicit fund codes.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// 热净值榜数据仓储 — 对应 <c>fund_latest_snapshot</c> / <c>fund_money_latest_snapshot</c>。
/// </summary>
public interface IFundLatestSnapshotRepository
{
    Task<IReadOnlyList<FundLatestSnapshotRow>> ListLatestAsync(
        NavStoreQueryOptions options,
        CancellationToken cancellationToken);

    Task<IReadOnlyList<FundMoneyLatestSnapshotRow>> ListMoneyLatestAsync(
        NavStoreQueryOptions options,
        CancellationToken cancellationToken);
}

/// <summary>热净值榜统一入口。</summary>
public interface INavHotBoardStore
{
    Task<IReadOnlyList<FundLatestSnapshotRow>> ListLatestAsync(
        NavStoreQueryOptions options,
        CancellationToken cancellationToken);

    /// <summary>
    /// Selects rows by explicit fund codes instead of NavStoreQueryOptions, and it covers regular
    /// funds only. Money funds have no lookup by code in this interface.
    /// </summary>
    Task<IReadOnlyList<FundLatestSnapshotRow>> GetLatestByCodesAsync(
        IReadOnlyCollection<string> fundCodes,
        CancellationToken cancellationToken);

    Task<IReadOnlyList<FundMoneyLatestSnapshotRow>> ListMoneyLatestAsync(
        NavStoreQueryOptions options,
        CancellationToken cancellationToken);
}
