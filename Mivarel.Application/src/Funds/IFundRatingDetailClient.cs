namespace Mivarel.Application.Funds;

/// <summary>
/// 基金评级独立详情端口。基于 <c>/chart/fund_base_info?ucode=&lt;fund-code&gt;&amp;spider=1</c>，
/// 完全等价于老客户端的 <c>FundRatingDetailActivity</c>：响应 <c>jjpj</c>
/// 持仓定评子集 / <c>jjpj2</c> 历史费后复权 / <c>jjpj3</c> 历史评级复权 / <c>jjpj4</c> 历史
/// 专家评级复权，客户端必须通过基金代码传 ucode（而非指数代码），AppNode 代理只做透传。
/// </summary>
public interface IFundRatingDetailClient
{
    /// <summary>
    /// The ucode is a fund code, not an index code.
    /// </summary>
    Task<FundRatingDetailSnapshot> FetchAsync(string fundCode, string? accessToken, CancellationToken cancellationToken);
}
