namespace Mivarel.Application.Market;

/// <summary>
/// 按需修复异常指数日家族（清单校验 → 定点 HTTP 缓存破坏重下 → 写入 → 验收）。
/// 由详情页缺数据自愈和「已下载指数池」检查共用。
/// </summary>
public interface IIndexBinCodeRepairService
{
    /// <summary>
    /// Repairs one index code against the manifest at latestJsonUrl.
    /// </summary>
    Task<IndexBinCodeRepairResult> RepairAsync(string code, string latestJsonUrl, CancellationToken cancellationToken);

    /// <summary>
    /// 用清单返回的 <c>md5</c> 检查单家族文件状态（清单无 md5 时与 <see cref="RepairAsync"/> 一样兜底为缺失先下）：
    /// 不存在 → 下载写入；长度/md5 与清单一致 → 已存在跳过；不一致 → 覆盖写入后再验。
    /// 调用方键为已下载指数池的显式点击检查（不需清单时间按需触发），可手工重下数据。
    /// </summary>
    Task<IndexBinCodeIntegrityCheck> CheckIntegrityAsync(string code, string latestJsonUrl, CancellationToken cancellationToken);
}
