namespace Mivarel.Application.Funds;

/// <summary>
/// 基金评级榜单端口。基于 <c>/jj/fund_market_query</c> 报文（与经理榜单同源、返回
/// <c>jjrc</c> 经理数组 + <c>jjtj</c> 最佳基金）。已击金端旧路径
/// <c>/jj/jj_query_pj</c> / <c>/jj/jj_query_pj_son</c>，
/// 单端点同回报文 + per-jjrc 专字段 <c>jjtj_flag</c> 一次性判定类型。
/// 详见 docs/api-fund-rating-fund-market-query.md。
/// </summary>
public interface IFundRatingListClient
{
    /// <summary>
    /// One endpoint serves both list types, told apart by a flag on each item.
    /// </summary>
    Task<FundRatingListPage> FetchPageAsync(FundRatingListQuery query, CancellationToken cancellationToken);
}
