/*
 * Splits a row count into binding batches. The first batch is larger so it covers the visible rows
 * at once, and later rows follow in smaller idle batches. Together the batches are contiguous and
 * cover 0..totalCount exactly once.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 账户持仓绑定分批计划（纯逻辑，可单测）。
/// </summary>
public static class AccountHoldingsBindBatchPlanner
{
    /// <summary>首批覆盖可视区前若干行，避免空白闪烁。</summary>
    public const int SyncFirstBatch = 48;

    /// <summary>后续空闲批次大小。</summary>
    public const int IdleBatch = 32;

    /// <summary>
    /// 将 <paramref name="totalCount"/> 行拆成若干 (start, count) 批次。
    /// </summary>
    public static IReadOnlyList<(int Start, int Count)> Plan(int totalCount)
    {
        // A zero or negative count gives no batches.
        if (totalCount <= 0)
        {
            return Array.Empty<(int Start, int Count)>();
        }

        var batches = new List<(int Start, int Count)>(1 + totalCount / IdleBatch);
        var start = 0;
        // For example, totalCount=100 gives (0,48), (48,32) and (80,20), and totalCount=10 gives
        // only (0,10).
        var firstCount = Math.Min(SyncFirstBatch, totalCount);
        batches.Add((start, firstCount));
        start += firstCount;
        while (start < totalCount)
        {
            var count = Math.Min(IdleBatch, totalCount - start);
            batches.Add((start, count));
            start += count;
        }

        return batches;
    }
}
