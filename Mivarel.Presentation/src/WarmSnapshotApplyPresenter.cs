/*
 * Decides whether a warm snapshot or account overview that has just arrived can skip being
 * applied. It checks whether the same object was already applied, comparing by reference rather
 * than by content.
 */
namespace Mivarel.Presentation;

/// <summary>预热订阅/快照到达时，主壳可跳过重复 apply 的判定。</summary>
public static class WarmSnapshotApplyPresenter
{
    /// <summary>趋势：已成功 apply 过同一 in-memory 快照引用时跳过。</summary>
    public static bool ShouldSkipTrendApply(
        object? lastAppliedSnapshot,
        bool lastAppliedHadContent,
        object? incomingSnapshot,
        bool incomingFound)
    {
        // A skip needs a found snapshot and a previous apply that had content; in every other case
        // the apply runs.
        if (!incomingFound)
            return false;
        if (!lastAppliedHadContent)
            return false;
        return ReferenceEquals(lastAppliedSnapshot, incomingSnapshot);
    }

    /// <summary>账户首页：已 apply 同一对象且非打开即刷时跳过（避免双触发回跳）。</summary>
    public static bool ShouldSkipAccountOverviewApply(
        object? lastAppliedStats,
        object? currentStats,
        bool refreshOnOpen)
    {
        // refreshOnOpen always forces the apply, and a null current value is never skipped, even
        // when the last applied value was also null.
        if (refreshOnOpen)
            return false;
        if (currentStats is null)
            return false;
        return ReferenceEquals(lastAppliedStats, currentStats);
    }
}
