namespace Mivarel.Application.NavStore;

/// <summary>
/// 解析「当前应参与计算/展示的」基金数据包版本（base + 增量链）：
/// 既要服务端宣布有 base，又要本机安装游标与之一致；无安装则不算 active（避免旧 SQL 快照冒充已积包）。
/// </summary>
public interface INavActiveVersionResolver
{
    /// <summary>
    /// When nothing is installed locally, the returned context does not count as active, even if
    /// the server has announced a base.
    /// </summary>
    Task<NavStoreVersionContext> ResolveAsync(CancellationToken cancellationToken);
}
