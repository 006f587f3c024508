namespace Mivarel.Application.Funds;

/// <summary>
/// 基金净值走势（费前 + 费后）时序端口。AppNode 走
/// <c>GET /api/client/fund/trend?fundCode=&amp;days=</c>，正式域名对接 NodeServer
/// <c>/fund/chart_view_replica</c>（含 Price + UtPrice 行）。详见
/// docs/api/fund-trend.md 与 docs/api/fund-gu-zhi.md。
/// </summary>
public interface IFundGuZhiTrendClient
{
    /// <summary>
    /// days sets how far back the series goes; accessToken is optional.
    /// </summary>
    Task<FundGuZhiTrendSeries> FetchSeriesAsync(
        string fundCode,
        int days,
        string? accessToken,
        CancellationToken cancellationToken);
}
