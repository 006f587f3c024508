namespace Mivarel.Application.Funds;

/// <summary>
/// 基金公司详情端口。基于 <c>/chart/fund_base_info?ucode=&lt;fund-code&gt;&amp;acceptdetail=1</c>，
/// 完全等价于老客户端的 <c>FundCompany</c> Activity：响应 <c>fcom_info</c> 内嵌公司四件套，
/// 客户端必须通过基金代码传 ucode（而非公司 ID），AppNode 代理只做透传。详见 docs/fund-company-profile-api-*.md。
/// </summary>
public interface IFundCompanyProfileClient
{
    /// <summary>
    /// Looked up by fund code, not company id; accessToken may be null.
    /// </summary>
    Task<FundCompanyProfileSnapshot> FetchAsync(string fundCode, string? accessToken, CancellationToken cancellationToken);

    /// <summary>
    /// 无代表产品时用公司 uid 兜底（acceptdetail=1&amp;fundordelreco=1&amp;fundid=&lt;uid&gt;）；成功态复用 <see cref="FundCompanyProfileLookupStatus.Found"/>。
    /// </summary>
    Task<FundCompanyProfileSnapshot> FetchByUidAsync(int uid, string? accessToken, CancellationToken cancellationToken);
}
