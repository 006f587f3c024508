namespace Mivarel.Application.Funds;

/// <summary>
/// 「持有人数量不足 N 人私募基金」索引客户端（服务端 K 线 zip 包）。
/// 端口说明：协议为**服务端队列**（<c>/cdn/query?key=InsufficientHoldersIndex</c>）——
/// 下载器**只发请求、只收成品**，绝不触发 K 线计算（计算口径/硬约束见服务端
/// <c>特定正则数据/K线不足两人主动菜单根产物-服务端落盘与服务端队列任务-完整落地规范*.md</c> 与
/// <c>企查查多维度正则校验规范*.md</c>）。
/// </summary>
public interface IPrivatePeHoldersClient
{
    /// <summary>优先命中后台缓存；未命中或过期时返回 <see cref="PrivatePeHoldersLuState.Stale"/> 占位对象，<c>PrimedFromDisk=false</c>。</summary>
    Task<PrivatePeHoldersSnapshot> TryLoadDiskCacheAsync(CancellationToken cancellationToken);

    /// <summary>
    /// 拉取「近 1 年」根产物（清单成功后以闸门复验）。
    /// <list type="bullet">
    /// <item>视图就绪（三闸门通过）→ <see cref="PrivatePeHoldersLuState.Ready"/>，<see cref="PrivatePeHoldersSnapshot.DisplayRows"/> 非空；</item>
    /// <item>没有客户端身份/加载 → <see cref="PrivatePeHoldersLuState.Unauthorized"/>（HTTP 401）；</item>
    /// <item>服务器未就绪/失败 → <see cref="PrivatePeHoldersLuState.Unavailable"/>，<see cref="PrivatePeHoldersSnapshot.ErrorMessage"/> 非空。</item>
    /// </list>
    /// </summary>
    Task<PrivatePeHoldersSnapshot> FetchRecent1yAsync(CancellationToken cancellationToken);
}
