namespace Mivarel.Application.Funds;

/// <summary>
/// 基金「最近盈利」独立端口。基于 <c>/jj/sgsh?fundcode=&lt;code&gt;</c>；
/// 与 App 客户端 <c>app.jsp?Command=REFRESH_FUND_SGSH</c> 调用同源。
/// </summary>
public interface IFundSgshClient
{
    /// <summary>
    /// Latest profit data for one fund code.
    /// </summary>
    Task<FundSgshFetchResult> FetchAsync(string fundCode, string? accessToken, CancellationToken cancellationToken);
}
