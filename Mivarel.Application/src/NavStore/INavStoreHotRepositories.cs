/*
 * Defines repositories for the regular-fund and money-fund NAV history hot tables. The two have
 * the same shape: bulk upsert, listing one fund's rows over a trade-date range, and deleting one
 * fund and trade-date row.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>基金明细热库 — 按 <c>fund_nav_history_hot</c> 按代码列出行。</summary>
public interface IFundNavHistoryRepository
{
    Task UpsertAsync(IEnumerable<FundNavHistoryRow> rows, CancellationToken cancellationToken);

    /// <summary>
    /// Unlike the list calls in INavHotHistoryStore, both trade-date bounds are required here.
    /// </summary>
    Task<IReadOnlyList<FundNavHistoryRow>> ListByFundAsync(
        string fundCode,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken);

    /// <summary>
    /// Besides the code and trade-date key, a deletion takes a revision, a deletion time and a
    /// reason.
    /// </summary>
    Task DeleteAsync(string fundCode, int tradeDate, long revision, long deletedAt, string reason, CancellationToken cancellationToken);
}

/// <summary>货币基金明细热库 — 按 <c>fund_money_nav_history_hot</c> 列出行。</summary>
public interface IFundMoneyNavHistoryRepository
{
    Task UpsertAsync(IEnumerable<FundMoneyNavHistoryRow> rows, CancellationToken cancellationToken);

    Task<IReadOnlyList<FundMoneyNavHistoryRow>> ListByFundAsync(
        string fundCode,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken);

    Task DeleteAsync(string fundCode, int tradeDate, long revision, long deletedAt, string reason, CancellationToken cancellationToken);
}
