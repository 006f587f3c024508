namespace Mivarel.Application.Market;

/// <summary>
/// 公开身份指数 K 线数据包（<c>out/bin/latest.json</c>）的清单与按需校验。
/// 启动与下载入口均以最新公开清单为准（无 7 日缓存）。
/// </summary>
public interface IIndexBinManifestService
{
    /// <summary>
    /// Always fetches the latest manifest; no cached copy is used.
    /// </summary>
    Task<IndexBinManifest> GetManifestAsync(string latestJsonUrl, CancellationToken cancellationToken);

    /// <summary>
    /// 本地家族文件校验（指数详情页加载完毕时调用）。
    /// 对齐服务端口径：<c>bin/{safe(code)}_{zj,sz,qy}_raw.bin</c> 必须存在；
    /// 磁盘覆盖三件套顶部 <c>{safe(code)}_{zj,sz,qy}_guzhi.bin</c>（FY50）存在时完全替代，三件套不强制存在。
    /// 平台 bin 缺失即使本地有 guzhi 也返回 <c>Missing</c>：下载入口会修平台、再覆盖 guzhi（FY50 文案）。
    /// 长度完整性与 md5 校验由 FILE_INDEX 提供（缺失则返回 false 并在调用日志体现）。
    /// 业务入口统一从 manifest.CheckFile/GetManifest 消费，不直接 HEAD 或本地 stat 自判。
    /// </summary>
    /// <remarks>
    /// 返回 <c>Missing</c> 的目的是把指数纳入「应与服务端一致」：下载入口把它列进
    /// <c>DownloadOutcome.MissingCodes</c>，VM <c>ResolveVerificationSnapshotAsync</c>
    /// 的 B 分支经 <c>BuildSnapshotFromMissingCodes</c> 把它进「下载清单·待获取」槽；
    /// 实装阶段（RunInstallAsync）把缺失族与本地坏文件一并列入 baseline，
    /// 让 <c>guzhi.bin</c>/<c>raw.bin</c> 等缺文件最终由条 4 用户同意破坏性覆写干净。
    /// 这样避免「计算点或指数点缺少数据」诱因即使有 <c>.last/.meta</c> commit 也卡在 Idle。
    /// 缺失族详见 <c>IndexBinLocalFiles.cs</c> 的 <c>RequiredFamilyExtensions</c>。
    /// </remarks>
    Task<IndexBinFileCheck> CheckFileAsync(string code, string latestJsonUrl, CancellationToken cancellationToken);
}
