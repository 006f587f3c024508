namespace Mivarel.Presentation;

/// <summary>
/// 同步 chip：生命周期状态 + <b>feed 代次</b>——<see cref="BumpFeedGeneration"/> 在拉网前执行，
/// 迟到回调以 <see cref="MatchesFeedGeneration"/> 判定是否过期；终态不 Bump，<see cref="Clear"/> 递增代次使在途回调过期。
/// </summary>
public sealed class StatusBarSyncUiState
{
    public StatusBarSyncHealthState SyncState { get; set; }

    public string SyncToolTip { get; set; } = MainWindowChromeCopyPresenter.SyncBarIdle;

    private int _feedGeneration;

    public int FeedGeneration => Volatile.Read(ref _feedGeneration);

    /// <summary>
    /// Bump before the network fetch starts and keep the returned value. A callback whose
    /// generation no longer matches is stale and should be dropped.
    /// </summary>
    public int BumpFeedGeneration() => Interlocked.Increment(ref _feedGeneration);

    public bool MatchesFeedGeneration(int generation) => generation == FeedGeneration;

    public void SetSync(StatusBarSyncHealthState state, string? toolTip = null)
    {
        SyncState = state;
        // A null or blank tooltip keeps the previous tooltip and changes only the state.
        if (!string.IsNullOrWhiteSpace(toolTip))
        {
            SyncToolTip = toolTip;
        }
    }

    public void Clear()
    {
        SyncState = StatusBarSyncHealthState.Idle;
        SyncToolTip = MainWindowChromeCopyPresenter.SyncBarIdle;
        // Bumping instead of resetting keeps a generation captured before the clear from matching
        // again.
        BumpFeedGeneration();
    }
}
