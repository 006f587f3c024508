namespace Mivarel.Presentation;

/// <summary>
/// 虚拟键盘「字母触发候选过滤 + 丢失重放」的纯数据结构，与 UI/输入注入解耦。
///
/// 语义：
/// - 第一次字母命中时调用 Begin 记下首字 VK 并进入 pending，之后的连续字母通过
///   TryEnqueueFollowUp 进队。
/// - 需要补发时调用 TakeAllAndClear 取走首字 + 后续字母，由调用方衔接输入注入。
/// - 不需要补发时调用 Cancel 丢弃本批次。
///
/// 跨线程规则：本类型没有锁，pending 状态只允许在 UI 线程上读写。
/// </summary>
public sealed class FundKeypadLetterReinjectQueue
{
    /// <summary>后续字母的上限，避免无限堆叠字母。</summary>
    public const int MaxFollowUps = 16;

    private readonly List<ushort> _followUps = new(capacity: 4);

    /// <summary>当前是否处于“第一次字母已落框、还在等待宿主搜索结果”的槽位里。</summary>
    public bool IsPending { get; private set; }

    /// <summary>当前 pending 批次已攒下的后续字母个数。</summary>
    public int FollowUpCount => _followUps.Count;

    public void Begin(ushort firstVirtualKey)
    {
        // A zero key clears the follow-ups and leaves the queue not pending, so calling Begin(0)
        // acts like Cancel.
        _firstVk = firstVirtualKey;
        _followUps.Clear();
        IsPending = firstVirtualKey != 0;
    }

    /// <summary>
    /// pending 期间的额外字母事件进队。
    /// 已经攒到 <see cref="MaxFollowUps"/> 时丢弃最新那个字母，保留前面的。
    /// </summary>
    public bool TryEnqueueFollowUp(ushort virtualKey)
    {
        if (!IsPending || virtualKey == 0)
        {
            return false;
        }

        // At the cap, the newest key is refused and the earlier ones kept, so replay preserves the
        // first 17 keys in order.
        if (_followUps.Count >= MaxFollowUps)
        {
            return false;
        }

        _followUps.Add(virtualKey);
        return true;
    }

    /// <summary>
    /// 取出本批次要补发到宿主的所有 VK（首字 + 后续连续字母）并清空队列。
    /// 不在 pending 状态时返回空序列，调用方可以无脑 foreach。
    /// </summary>
    public IReadOnlyList<ushort> TakeAllAndClear()
    {
        if (!IsPending)
        {
            return Array.Empty<ushort>();
        }

        // The first key always leads the result, followed by the queued keys in arrival order.
        // Cancel runs afterwards, so a second call returns an empty list.
        var result = new List<ushort>(1 + _followUps.Count) { _firstVk };
        result.AddRange(_followUps);
        Cancel();
        return result;
    }

    /// <summary>丢弃本批次，不补发。</summary>
    public void Cancel()
    {
        IsPending = false;
        _firstVk = 0;
        _followUps.Clear();
    }

    private ushort _firstVk;
}
