namespace Mivarel.Presentation;

/// <summary>
/// 估值自选页（guzhi page）的 UI 绑定 handoff 应用策略（纯函数）。
/// "记录最新、不重复应用"：估值页 surface 隐藏时跳过 UI 绑定并记录脏码；
/// surface 重新可见后再按 Revision 窗口应用最新一份。
/// </summary>
public static class HiddenSurfaceDisplayApplyPresenter
{
    /// <summary>surface 可见才允许 UI 绑定更新。</summary>
    public static bool ShouldApplyUi(bool surfaceVisible) => surfaceVisible;

    /// <summary>surface 隐藏时跳过 UI 绑定并记录脏码，转由 <see cref="NeedsShowEdgeApply"/> 驱动显示沿补应用。</summary>
    public static bool ShouldMarkDirtyInsteadOfApply(bool surfaceVisible) => !surfaceVisible;

    /// <summary>
    /// pending 无 revision 语义时（revision &lt;= 0）不去重；
    /// 有 revision 时与旧 revision 相比去重，避免重复重绘。
    /// </summary>
    public static bool ShouldSkipDuplicateRevision(long pendingRevision, long lastAppliedRevision)
        => pendingRevision > 0 && pendingRevision <= lastAppliedRevision;

    /// <summary>仅脏码为真时由显示沿补应用。</summary>
    public static bool NeedsShowEdgeApply(bool isDirty) => isDirty;

    /// <summary>
    /// 显示沿补应用是否需要真正写 UI：surface 可见且（脏码为真或 pending revision 未应用）。
    /// 脏码为真时直接应用，不经 <see cref="ShouldSkipDuplicateRevision"/> 去重。
    /// </summary>
    public static bool ShouldApplyPendingOnVisibleFlush(
        bool surfaceVisible,
        bool isDirty,
        long pendingRevision,
        long lastAppliedRevision)
    {
        // Hidden surfaces never write, even when dirty, so the dirty flag is kept until a visible
        // flush.
        if (!ShouldApplyUi(surfaceVisible))
        {
            return false;
        }

        if (isDirty)
        {
            return true;
        }

        // A revision of 0 or lower is never treated as a duplicate. For example, pending 5 against
        // applied 5 is skipped, and pending 6 is applied.
        return !ShouldSkipDuplicateRevision(pendingRevision, lastAppliedRevision);
    }
}
