namespace Mivarel.Application.Funds;

/// <summary>
/// 持仓定评独立端口（卡片 2）。对接 <c>/jj/by_jjinc_list_pj?year=&amp;ucode=</c>，
/// 兑齐客户端 <c>FundRatingDetailActivity.requestData2(yearType)</c> 单端点版。
/// </summary>
public interface IFundRatingHoldingsClient
{
    /// <summary>
    /// A null calYear lets the server choose its default year.
    /// </summary>
    Task<FundRatingHoldingsSnapshot> FetchAsync(
        string fundCode,
        int? calYear,
        string? accessToken,
        CancellationToken cancellationToken);
}
