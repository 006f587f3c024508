namespace Mivarel.Presentation;

/// <summary>
/// 估值 watched 列表「净值快照落盘」放行决策（纯函数）：把候选落盘版本 <c>candidateDataVer</c>
/// 与上次实际写盘成功的版本 <c>lastSavedDataVer</c> 比较，并按节流窗口限制 IO 频率。
///
/// <para>
/// 与上次写盘版本相同即可跳过（数据本体未变）；同时叠加最小落盘间隔作为兜底：未达到间隔即使
/// dataVer 变了也暂不落盘。
/// </para>
/// </summary>
public static class GuzhiSnapshotPersistGatePresenter
{
    /// <summary>默认落盘节流窗口（30 秒），避免高频写盘。</summary>
    public static readonly TimeSpan DefaultMinInterval = TimeSpan.FromSeconds(30);

    /// <summary>
    /// 返回 true 表示可以执行快照落盘：
    /// <list type="bullet">
    ///   <item><paramref name="candidateDataVer"/> 为空或纯空白 → false（无可落盘内容）。</item>
    ///   <item>与 <paramref name="lastSavedDataVer"/> 相同 → false（数据本体未变，跳过重复写盘）。</item>
    ///   <item>距上次写盘不足 <paramref name="minInterval"/> → false（节流窗口，避免高频 IO）。
    ///         <paramref name="lastSavedAtUtc"/> 为 null（首次落盘）不受节流限制。</item>
    /// </list>
    /// </summary>
    /// <param name="lastSavedDataVer">上次写盘成功的 dataVer；空 / null 表示从未落盘。</param>
    /// <param name="lastSavedAtUtc">上次写盘成功的 UTC 时间；null 表示从未落盘。</param>
    /// <param name="candidateDataVer">候选写盘内容的 dataVer；空 / 纯空白表示无内容可落盘。</param>
    /// <param name="nowUtc">节流判断的 "现在"（UTC）。</param>
    /// <param name="minInterval">最小落盘间隔。</param>
    public static bool ShouldPersist(
        string? lastSavedDataVer,
        DateTimeOffset? lastSavedAtUtc,
        string? candidateDataVer,
        DateTimeOffset nowUtc,
        TimeSpan minInterval)
    {
        // A blank candidate never persists, even on the very first save.
        if (string.IsNullOrWhiteSpace(candidateDataVer))
        {
            return false;
        }

        // dataVer 相同 = 底层快照未变，跳过重复落盘（实质去重）。
        if (!string.IsNullOrWhiteSpace(lastSavedDataVer)
            && string.Equals(lastSavedDataVer, candidateDataVer, StringComparison.Ordinal))
        {
            // Identical versions are skipped even when the interval has passed, so the throttle
            // only applies to real changes.
            return false;
        }

        // 节流窗口：lastSavedAtUtc 非空（已落盘过）且距上一次尚未达到窗口 → 本次跳过，避免高频写盘。
        if (lastSavedAtUtc.HasValue && nowUtc - lastSavedAtUtc.Value < minInterval)
        {
            // The comparison is strict, so a gap of exactly minInterval is allowed. With a 30 s
            // window, a save at 29.9 s is blocked and a save at 30 s passes.
            return false;
        }

        return true;
    }
}
