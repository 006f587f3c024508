namespace Mivarel.Application.Funds;

/// <summary>
/// 标签查询独立端口。基于 <c>/jj/fund_tag_query?ucode=&lt;code&gt;&amp;tagsign=1</c>，
/// 与 App 的 <c>GET /api/client/fund/tags?fundCode=</c> 契约同源。
/// </summary>
public interface IFundTagApiClient
{
    Task<FundTagSnapshot> GetTagsAsync(string fundCode, CancellationToken cancellationToken);
}
