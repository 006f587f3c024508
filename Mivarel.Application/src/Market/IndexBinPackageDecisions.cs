namespace Mivarel.Application.Market;

/// <summary>
/// Result of checking one index code's data: it was consistent, it was repaired and must be
/// reloaded, the repair failed, or the check itself threw.
/// </summary>
public enum IndexCodeIntegrityDecision
{
    Consistent,
    /// <summary>
    /// Data repaired on disk is not in use until the caller reloads it.
    /// </summary>
    RepairedNeedsReload,
    RepairFailed,
    CheckError,
}

/// <summary>
/// Same kind of result as IndexCodeIntegrityDecision, but found by checking against the manifest.
/// </summary>
public enum IndexCodeManifestDecision
{
    NotBroken,
    BrokenRepaired,
    BrokenRepairFailed,
    Error,
}

/// <summary>指数 bin 包同步（行情启动 / F5）结果语义，供 UI 区分「跳过 / 未发布 / 失败 / 已是最新 / 已安装 / 异常」。</summary>
public enum IndexBinSyncDecision
{
    SkippedDisabled,
    SkippedNoUrl,
    SyncFailed,
    UpToDate,
    Installed,
    Exception,
}

/// <summary>逐只 <c>hist/</c> 修复（与基金侧 <see cref="Mivarel.Application.NavStore.INavBinHistCodeRepairService"/> 对齐的最小集合）。</summary>
public enum IndexCodeRepairDecisionKind
{
    /// <summary>
    /// A successful repair still needs a reload before the new file takes effect.
    /// </summary>
    SucceededNeedsReload,
    Failed,
    Exception,
}

/// <summary>整包校验后的探测失败次数升级阈值决策。</summary>
public enum IndexBinProbeEscalationDecision
{
    /// <summary>本日已升级过。</summary>
    AlreadyDone,
    /// <summary>当前 probe 计数尚未达阈值。</summary>
    BelowThreshold,
    /// <summary>
    /// Escalate only when the count has reached the threshold and no escalation has happened yet
    /// today.
    /// </summary>
    ShouldEscalate,
}
