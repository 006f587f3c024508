/*
 * Turns an optional inclusive trade-date window into a half-open index range over an ascending
 * sequence that is read only through a callback, so no array is needed. ResolveInclusiveRange uses
 * LowerBound to find the start and UpperBound to find the end, and each search makes about
 * log2(recordCount) calls. For example, with dates [10, 20, 20, 30], from 20 and to 20 give (1,
 * 3).
 */
namespace Mivarel.Application.NavStore;

/// <summary>
/// 日序二分法在升序交易日序列上的区间解析：仅表现层/应用层算法，不做 IO。
/// </summary>
public static class NavHistTradeDateRangePresenter
{
    /// <summary>
    /// 在 <paramref name="recordCount"/> 条记录上，按可选的起止交易日（含端点）解析半闭区间索引 <c>[from, to)</c>。
    /// </summary>
    /// <param name="recordCount">记录总数（要求已排序）。</param>
    /// <param name="fromTradeDate">可选左端交易日（yyyyMMdd）。</param>
    /// <param name="toTradeDate">可选右端交易日（yyyyMMdd）。</param>
    /// <param name="getTradeDateAt">按索引取交易日的函数，索引为 [0, <paramref name="recordCount"/>)。</param>
    /// <returns><c>from</c> 含、<c>to</c> 不含。</returns>
    public static (int From, int To) ResolveInclusiveRange(
        int recordCount,
        int? fromTradeDate,
        int? toTradeDate,
        Func<int, int> getTradeDateAt)
    {
        ArgumentNullException.ThrowIfNull(getTradeDateAt);

        // A zero or negative count returns the empty range (0, 0) without ever calling
        // getTradeDateAt.
        if (recordCount <= 0)
        {
            return (0, 0);
        }

        var from = 0;
        var to = recordCount;

        if (fromTradeDate.HasValue)
        {
            var targetFrom = fromTradeDate.GetValueOrDefault();
            from = LowerBound(recordCount, targetFrom, getTradeDateAt);
        }

        if (toTradeDate.HasValue)
        {
            var targetTo = toTradeDate.GetValueOrDefault();
            to = UpperBound(recordCount, targetTo, getTradeDateAt);
        }

        // When the window lies between records or is inverted, the start can pass the end. For
        // example, with [10, 20, 30], from 25 gives 2 and to 15 gives 1, so from is clamped to
        // give the empty range (1, 1) instead of a negative length.
        if (from > to)
        {
            from = to;
        }

        return (from, to);
    }

    /// <summary>首个满足 <c>getTradeDateAt(i) &gt;= target</c> 的下标 <c>i</c>。</summary>
    public static int LowerBound(int recordCount, int target, Func<int, int> getTradeDateAt)
    {
        var lo = 0;
        var hi = recordCount;
        while (lo < hi)
        {
            // Computing mid this way avoids the int overflow that lo + hi could cause.
            var mid = lo + (hi - lo) / 2;
            if (getTradeDateAt(mid) < target)
            {
                lo = mid + 1;
            }
            else
            {
                hi = mid;
            }
        }

        return lo;
    }

    /// <summary>首个满足 <c>getTradeDateAt(i) &gt; target</c> 的下标 <c>i</c>（右端不含区间的上界下标）。</summary>
    public static int UpperBound(int recordCount, int target, Func<int, int> getTradeDateAt)
    {
        var lo = 0;
        var hi = recordCount;
        while (lo < hi)
        {
            var mid = lo + (hi - lo) / 2;
            // Using <= instead of < moves past every entry equal to target. For example, with [10,
            // 20, 20, 30] and target 20, the result is 3, so dates equal to the end date stay
            // inside the range.
            if (getTradeDateAt(mid) <= target)
            {
                lo = mid + 1;
            }
            else
            {
                hi = mid;
            }
        }

        return lo;
    }
}
