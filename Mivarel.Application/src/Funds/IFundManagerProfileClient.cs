namespace Mivarel.Application.Funds;

/// <summary>
/// 基金经理个人详情端口。基于 <c>/chart/fund_base_info?ucode=&lt;fund-code&gt;&amp;jjrc=2</c>，
/// 完全等价于老客户端 <c>FundManagerActivity</c>：服务端把 <c>jjrc=2</c> 映射到
/// <c>mgr_ucode</c>（经理唯一编号）。返回顶层 <c>jjjl_info</c> 字段集，详见
/// <c>docs/fund-manager-profile-api.md</c>。AppNode 端点由另一名开发提供。
/// </summary>
public interface IFundManagerProfileClient
{
    /// <summary>
    /// Looked up by fund code; the server resolves the manager from it.
    /// </summary>
    Task<FundManagerProfileSnapshot> FetchAsync(string fundCode, string? accessToken, CancellationToken cancellationToken);

    /// <summary>
    /// 无代表产品时用经理 uid 兜底（acceptdetail=1&amp;fundordelreco=1&amp;fundid=&lt;uid&gt;&amp;jjrc=2）；成功态复用 <see cref="FundManagerProfileLookupStatus.Found"/>。
    /// </summary>
    Task<FundManagerUidProfileSnapshot> FetchByMgrUidAsync(int mgrUid, string? accessToken, CancellationToken cancellationToken);
}
