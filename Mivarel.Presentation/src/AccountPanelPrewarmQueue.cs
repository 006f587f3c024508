/*
 * Holds group keys in first-in, first-out order for prewarming. Callers enqueue keys, often the
 * DefaultOrder list, then drain them one at a time with TryDequeue.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 预热分组键最小有序队列：
/// 概览 → 当前资产 → 明细 → 收藏 → 货基收藏。
/// </summary>
public sealed class AccountPanelPrewarmQueue
{
    /// <summary>默认预热顺序。</summary>
    public static IReadOnlyList<string> DefaultOrder { get; } =
    [
        "overview",
        "assets",
        "report",
        "favorites",
        "money-favorites",
    ];

    private readonly Queue<string> _queue = new();

    /// <summary>剩余待预热分组数。</summary>
    public int Remaining => _queue.Count;

    /// <summary>入队一个分组键。</summary>
    public void Enqueue(string key)
    {
        // Null, empty or whitespace keys throw; other keys are stored trimmed. Duplicates are
        // kept, so calling EnqueueDefaultOrder twice queues each key twice.
        ArgumentException.ThrowIfNullOrWhiteSpace(key);
        _queue.Enqueue(key.Trim());
    }

    /// <summary>按 <see cref="DefaultOrder"/> 入队当前账户全部分组。</summary>
    public void EnqueueDefaultOrder()
    {
        foreach (var key in DefaultOrder)
        {
            Enqueue(key);
        }
    }

    /// <summary>
    /// 出队下一个待预热分组键。
    /// 无项时返回 <c>false</c>，<paramref name="key"/> 为空字符串。
    /// </summary>
    public bool TryDequeue(out string key)
    {
        if (_queue.Count == 0)
        {
            key = string.Empty;
            return false;
        }

        key = _queue.Dequeue();
        return true;
    }
}
