/*
 * Defines read access to each fund's NAV history for regular and money funds within optional
 * trade-date bounds. It also has a synchronous lookup of a money fund's figures for the trade day
 * before a given date.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// 基金明细热库统一入口。
/// </summary>
public interface INavHotHistoryStore
{
    Task<IReadOnlyList<FundNavHistoryRow>> ListByFundAsync(string fundCode, int? fromTradeDate, int? toTradeDate, CancellationToken cancellationToken);

    Task<IReadOnlyList<FundMoneyNavHistoryRow>> ListMoneyByFundAsync(string fundCode, int? fromTradeDate, int? toTradeDate, CancellationToken cancellationToken);

    /// <summary>单只基金前一交易日的 (万份收益, 七日年化) 二元组；命中返回 true，找不到返回 false。</summary>
    bool TryGetMoneyPrevious(string fundCode, int latestTradeDate, out int prevTradeDate, out long? prevMwfsy, out long? prevQrnhsyl);
}
