namespace Mivarel.Application.NavStore;

/// <summary>
/// 按基金代码从 latest.json 推导 BIN hist URL，拉取单文件、校验、临时替换并验签。
/// </summary>
public interface INavBinHistCodeRepairService
{
    /// <summary>仅做 URL 解析（含「latest 根键 == data_bins 第一维」），不触网、不占互斥锁；调用方据此可在占锁前快速拒绝。</summary>
    bool TryResolveHistUrl(string code, string latestJson, out string url, out string error);

    /// <summary>
    /// The active version is passed in by the caller.
    /// </summary>
    Task<NavBinHistCodeRepairResult> RepairAsync(
        string code,
        string latestJsonUrl,
        string activeVersion,
        CancellationToken cancellationToken);
}
