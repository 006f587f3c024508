namespace Mivarel.Application.Market;

/// <summary>
/// 探针降级→升级状态机（纯状态机，无 IO / 无时钟 /
/// 无线程，可独立单测）。
///
/// <para>设计意图：
///   - 探针连续失败 N 次视为远端「长期拿不到包」，一次性返回升级决策；
///   - 升级仅一次（<see cref="EscalateDone"/> 锁 true），避免升级后继续失败时循环触发；
///   - 调用 <see cref="BeginRound"/> 重置，让后续失败重新累计。
/// </para>
///
/// <para>不持锁：宿主负责在调用前加自己的同步原语。</para>
/// </summary>
public sealed class IndexBinProbeEscalationState
{
    /// <summary>默认阈值 = 3（连续 3 次失败触发升级）。</summary>
    public const int DefaultThreshold = 3;

    private readonly int _threshold;
    private int _failCount;
    private bool _escalateDone;

    /// <summary>
    /// 构造。
    /// </summary>
    /// <param name="threshold">连续失败阈值，必须 ≥1；默认 <see cref="DefaultThreshold"/>。</param>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="threshold"/> <![CDATA[<]]> 1 时抛。</exception>
    public IndexBinProbeEscalationState(int threshold = DefaultThreshold)
    {
        // A threshold of 0 would never be reached by the first increment check meaningfully, so at
        // least 1 is required; 1 means the first failure escalates.
        if (threshold < 1)
        {
            throw new System.ArgumentOutOfRangeException(nameof(threshold), threshold, "升级阈值必须 ≥1");
        }
        _threshold = threshold;
    }

    /// <summary>当前累计失败次数（只读 view，用于日志）。</summary>
    public int FailCount => _failCount;

    /// <summary>是否已升级（只读 view，用于日志）。</summary>
    public bool EscalateDone => _escalateDone;

    /// <summary>
    /// 重置失败计数与 EscalateDone 标志。
    /// </summary>
    public void BeginRound()
    {
        // Both fields must be reset together; clearing only the flag would let the next single
        // failure escalate again because the count is already at the threshold.
        _failCount = 0;
        _escalateDone = false;
    }

    /// <summary>
    /// 记录一次探针失败，返回决策。
    /// </summary>
    /// <returns>
    /// <see cref="IndexBinProbeEscalationDecision.AlreadyDone"/>   : 已升级本轮，调用方应跳过此次输出；<br/>
    /// <see cref="IndexBinProbeEscalationDecision.BelowThreshold"/>: 阈值内正常计数；<br/>
    /// <see cref="IndexBinProbeEscalationDecision.ShouldEscalate"/>: 本次失败把计数推到阈值，本调用方应执行升级（一次性锁已置位，
    ///     后续调用即返回 <see cref="IndexBinProbeEscalationDecision.AlreadyDone"/>）。
    /// </returns>
    public IndexBinProbeEscalationDecision NoteFailure()
    {
        // Once escalated, failures are no longer counted, so FailCount stays at the threshold
        // until BeginRound clears both fields.
        if (_escalateDone)
        {
            return IndexBinProbeEscalationDecision.AlreadyDone;
        }
        // Reached only while the lock is clear, so exactly one call per round sees ShouldEscalate;
        // with threshold 3 that is the third consecutive failure.
        _failCount++;
        if (_failCount < _threshold)
        {
            return IndexBinProbeEscalationDecision.BelowThreshold;
        }
        _escalateDone = true;
        return IndexBinProbeEscalationDecision.ShouldEscalate;
    }
}
