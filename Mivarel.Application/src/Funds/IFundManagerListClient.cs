/*
 * Pages through the two manager lists, index and change. Each list has its own query type and page
 * type.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// 基金经理榜单（47-49 全市场批量经理）端口。对接 NodeServer
/// <c>/chart/fund_market_query</c> + <c>/jj/fund_trend_chg</c>。
/// </summary>
public interface IFundManagerListClient
{
    Task<FundManagerIndexListPage> FetchIndexPageAsync(FundManagerIndexQuery query, CancellationToken cancellationToken);
    /// <summary>
    /// The change list is queried separately from the index list.
    /// </summary>
    Task<FundManagerChangeListPage> FetchChangePageAsync(FundManagerChangeQuery query, CancellationToken cancellationToken);
}
