namespace Mivarel.Presentation;

/// <summary>
/// 诊断日志队列纯策略：
/// 上限 8000 行 / 每 32 行 flush；超限时丢弃最旧一条。
/// </summary>
public static class AppDiagLogQueuePresenter
{
    /// <summary>
    /// With 8000 pending lines the queue counts as full; callers drop the oldest before adding,
    /// keeping the queue at 8000.
    /// </summary>
    public const int MaxPendingLines = 8000;

    public const int FlushEveryLines = 32;

    /// <summary>
    /// 队列已满则 true（调用方应在 Enqueue 前丢弃一条最旧）。
    /// maxPending 默认 <see cref="MaxPendingLines"/>；传 &lt;=0 视为无上限、恒 false。
    /// </summary>
    public static bool IsOverCapacity(int pendingCount, int maxPending = MaxPendingLines)
        => pendingCount >= maxPending && maxPending > 0;

    /// <summary>
    /// 入队前是否需先丢弃最旧（等价于 <see cref="IsOverCapacity"/>）。
    /// </summary>
    public static bool ShouldDropOldestBeforeEnqueue(int pendingCount, int maxPending = MaxPendingLines)
        => IsOverCapacity(pendingCount, maxPending);
}
