/*
 * Keeps per-account UI run state: plain flags plus counters and a sync gate that are read and
 * changed through Volatile and Interlocked, so concurrent callers get atomic updates. Work is
 * stamped by bumping a counter and keeping the returned value. The matching Matches call later
 * tells whether a newer bump or a Clear has happened since. TryEnterCloudSync and ExitCloudSync
 * bracket one cloud sync at a time.
 */
using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// 账户轻量级会话运行态；与 <see cref="AccountSessionWatchState"/> 的登录变更 watch 状态隔离维护。
/// </summary>
public sealed class AccountSessionUiState
{
    /// <summary>
    /// 0 means the cloud-sync gate is free and 1 means it is held; only TryEnterCloudSync and
    /// ExitCloudSync write it.
    /// </summary>
    private int _cloudSyncGate;
    private int _cloudSyncScheduleVersion;
    private long _workbenchApplyGeneration;
    private int _lastSyncAutoResolvedConflicts;

    public bool SwitcherRefreshPendingWhileModal { get; set; }

    public bool IsSwitchLogoutPending { get; set; }

    public int LocalDataEpoch { get; set; }

    /// <summary>cloud-sync 调度版本。</summary>
    public int CloudSyncScheduleVersion
    {
        get => Volatile.Read(ref _cloudSyncScheduleVersion);
        set => Volatile.Write(ref _cloudSyncScheduleVersion, value);
    }

    /// <summary>
    /// 表格应用代次。
    /// </summary>
    public long WorkbenchApplyGeneration
    {
        get => Volatile.Read(ref _workbenchApplyGeneration);
        set => Volatile.Write(ref _workbenchApplyGeneration, value);
    }

    /// <summary>
    /// 只读 token 模式去重日志。
    /// </summary>
    public string? ReadOnlyTokenModeLogged { get; set; }

    /// <summary>
    /// 曲线/导航落地后的历史补齐进行中。
    /// </summary>
    public bool CurveNavHistBackfillInProgress { get; set; }

    /// <summary>
    /// Returns the new value atomically. For example, a caller that got 5 sees
    /// MatchesCloudSyncScheduleVersion(5) turn false once any later bump has made it 6.
    /// </summary>
    public int BumpCloudSyncScheduleVersion() => Interlocked.Increment(ref _cloudSyncScheduleVersion);

    public bool MatchesCloudSyncScheduleVersion(int version) => version == CloudSyncScheduleVersion;

    /// <summary>
    /// Only the caller that swaps 0 to 1 gets true; every other caller gets false until
    /// ExitCloudSync sets 0 again.
    /// </summary>
    public bool TryEnterCloudSync() =>
        Interlocked.CompareExchange(ref _cloudSyncGate, 1, 0) == 0;

    public void ExitCloudSync() => Interlocked.Exchange(ref _cloudSyncGate, 0);

    public long BumpWorkbenchApplyGeneration() => Interlocked.Increment(ref _workbenchApplyGeneration);

    public bool MatchesWorkbenchApplyGeneration(long generation) => generation == WorkbenchApplyGeneration;

    /// <summary>本轮同步自动处理掉的冲突条数。</summary>
    public int AddLastSyncAutoResolvedConflicts(int count) =>
        Interlocked.Add(ref _lastSyncAutoResolvedConflicts, count);

    /// <summary>以新值替换自动处理的冲突条数，并返回原值。</summary>
    public int ExchangeLastSyncAutoResolvedConflicts(int value) =>
        Interlocked.Exchange(ref _lastSyncAutoResolvedConflicts, value);

    /// <summary>
    /// Both counters are bumped, so a version or generation kept from before Clear no longer
    /// matches afterwards.
    /// </summary>
    public void Clear()
    {
        SwitcherRefreshPendingWhileModal = false;
        IsSwitchLogoutPending = false;
        LocalDataEpoch = 0;
        BumpCloudSyncScheduleVersion();
        BumpWorkbenchApplyGeneration();
        ReadOnlyTokenModeLogged = null;
        CurveNavHistBackfillInProgress = false;
        ExchangeLastSyncAutoResolvedConflicts(0);
        ExitCloudSync();
    }
}
