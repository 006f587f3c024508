using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Application.Market;

/// <summary>
/// 指数 code 级完整度管理器（纯状态机，无 IO）。
///
/// <para>维护每个 code 最近一次检查的时刻与最近访问 code 的 LRU 列表，并按轮转 cursor 选出 sweep 批次。</para>
/// </summary>
public sealed class IndexCodeIntegrityState
{
    private readonly Func<long> _nowProvider;
    private readonly long _ttlMilliseconds;
    private readonly int _recentCapacity;
    // L1 全量轮转 cursor。
    private int _l1Cursor;
    // 清单（manifest）轮转 cursor：独立于 _l1Cursor。
    private int _manifestCursor;
    // 两把锁：_integrityGate 保护 _checkedTicks、_recent 与 _l1Cursor；
    // _manifestCursorGate 单独保护 _manifestCursor。
    private readonly object _integrityGate = new();
    private readonly Dictionary<string, long> _checkedTicks = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<string> _recent = new();
    private readonly object _manifestCursorGate = new();

    /// <summary>构造：注入时钟（测试可注入假时钟）+ TTL（默认 10 分钟）+ LRU 容量。</summary>
    public IndexCodeIntegrityState(
        Func<long>? nowProvider = null,
        TimeSpan? ttl = null,
        int recentCapacity = 16)
    {
        if (recentCapacity < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(recentCapacity), recentCapacity, "LRU 容量必须 ≥1");
        }
        TimeSpan effTtl = ttl ?? TimeSpan.FromMinutes(10);
        if (effTtl <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(ttl), ttl, "TTL 必须 > 0");
        }
        // 默认时钟用 64 位 Environment.TickCount64（单调递增，不会像 32 位 TickCount 那样约 49.7 天回绕）。
        _nowProvider = nowProvider ?? (static () => Environment.TickCount64);
        // The TTL is truncated to whole milliseconds; a positive TTL under 1 ms becomes 0, so
        // every check would be allowed.
        _ttlMilliseconds = (long)effTtl.TotalMilliseconds;
        _recentCapacity = recentCapacity;
    }


    /// <summary>
    /// 纯决策：返回 true = 调用方应执行一次检查（已记录时刻并移到 recent 队头）；
    /// 返回 false = 最近 TTL 内已检过，调用方应跳过。
    /// </summary>
    public bool TryEnterUserOpenCheck(string normalizedCode)
    {
        long now = _nowProvider();
        lock (_integrityGate)
        {
            // TTL 语义：age < TTL → 跳过（最近 TTL 内已检过）
            if (_checkedTicks.TryGetValue(normalizedCode, out long last) && now - last < _ttlMilliseconds)
            {
                return false;
            }
            // The time is recorded before the caller runs the check, so a failing check is still
            // not retried until the TTL expires.
            _checkedTicks[normalizedCode] = now;
            // 自然 LRU：放到队头，挤出不在前 N 的
            _recent.Remove(normalizedCode);
            _recent.Insert(0, normalizedCode);
            // Trimming from the tail drops the least recently entered codes; with capacity 16, a
            // 17th code removes the oldest one.
            if (_recent.Count > _recentCapacity)
            {
                _recent.RemoveRange(_recentCapacity, _recent.Count - _recentCapacity);
            }
            return true;
        }
    }

    /// <summary>
    /// 轮转 sweep：batch 先放 recent，再从 cursor 补满到 min(allCodes.Count, batchSize) 并**推进 cursor**
    /// （已在 batch 的跳过，每轮最多遍历 allCodes 一圈）。
    /// </summary>
    /// <param name="allCodes">全市场 code 池。</param>
    /// <param name="batchSize">每轮由 cursor 补满到的目标数。</param>
    /// <param name="manifestCursor">true 时用清单 cursor，否则用 L1 cursor。</param>
    /// <returns>本轮 sweep 的 batch（顺序：先 recent，再 cursor 补满）。</returns>
    public IReadOnlyList<string> SelectSweepBatch(
        IReadOnlyList<string> allCodes,
        int batchSize,
        bool manifestCursor)
    {
        var batch = new List<string>();
        // Recent codes are added regardless of target, so the batch can be larger than batchSize;
        // the cursor only tops it up when it is below target.
        int target = Math.Min(allCodes.Count, batchSize);
        if (manifestCursor)
        {
            // recent 用 _integrityGate 保护。
            lock (_integrityGate)
            {
                // Recent is read under the integrity lock and the manifest cursor under its own
                // lock, so the two locks are never held together.
                AddRecentToBatch(batch);
            }
            // 清单池轮转用独立 _manifestCursor，在 _manifestCursorGate 锁内推进。
            lock (_manifestCursorGate)
            {
                FillFromCursor(batch, allCodes, target, ref _manifestCursor);
            }
        }
        else
        {
            // Normal 池：recent + cursor 补满，均在 _integrityGate 锁内。
            lock (_integrityGate)
            {
                AddRecentToBatch(batch);
                FillFromCursor(batch, allCodes, target, ref _l1Cursor);
            }
        }
        return batch;
    }
    private void AddRecentToBatch(List<string> batch)
    {
        foreach (string code in _recent)
        {
            if (!batch.Contains(code, StringComparer.OrdinalIgnoreCase))
            {
                batch.Add(code);
            }
        }
    }

    private static void FillFromCursor(List<string> batch, IReadOnlyList<string> allCodes, int target, ref int cursor)
    {
        int spins = 0;
        // The spin limit stops after one full lap, so a pool whose codes are all already in the
        // batch cannot loop forever; an empty pool makes target 0 and skips the loop.
        while (batch.Count < target && spins < allCodes.Count)
        {
            string code = allCodes[cursor % allCodes.Count];
            // The cursor persists across calls, so successive sweeps continue where the previous
            // one stopped instead of restarting from the first code.
            cursor = (cursor + 1) % allCodes.Count; // 循环
            spins++;
            // 跳过已在 batch 内的
            if (!batch.Contains(code, StringComparer.OrdinalIgnoreCase))
            {
                batch.Add(code);
            }
        }
    }
    public bool IsRecent(string normalizedCode)
    {
        lock (_integrityGate)
        {
            foreach (string r in _recent)
            {
                if (string.Equals(r, normalizedCode, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
