namespace Mivarel.Application.Funds;

public interface IIndexRelatedFundsClient
{
    /// <summary>
    /// 拉取「指数相关基金」7-day-hash manifest（5268 行 zip 包体）。
    /// 失败返回 <c>null</c>（上层 Store 视作「无更新可用」仍保留旧数据）。
    /// </summary>
    Task<IndexRelatedFundsSnapshot?> FetchAsync(CancellationToken cancellationToken);
}
