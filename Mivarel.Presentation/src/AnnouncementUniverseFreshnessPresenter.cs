/*
 * Decides from the row count and load timestamps whether a cached announcement table can be reused
 * or restored without reloading. IsFresh underpins both IsStale and CanRestoreBucket, and an empty
 * cache is neither fresh nor stale, so callers can tell "nothing loaded" apart from "too old".
 */
namespace Mivarel.Presentation;

/// <summary>
/// 公告页全市场缓存依据快照年龄决定是否静默重拉的展示判定。
/// 无副作用纯函数。
/// </summary>
public static class AnnouncementUniverseFreshnessPresenter
{
    public static readonly TimeSpan ReloadAfter = TimeSpan.FromMinutes(10);

    /// <summary>
    /// The window is exclusive: loaded at 10:00, a now of 10:09:59 is fresh and 10:10:00 is not. A
    /// loadedAtUtc in the future gives a negative age and counts as fresh.
    /// </summary>
    public static bool IsFresh(int rowCount, DateTime loadedAtUtc, DateTime utcNow) =>
        rowCount > 0 && utcNow - loadedAtUtc < ReloadAfter;

    /// <summary>非空且超过重拉窗时为过期。</summary>
    public static bool IsStale(int rowCount, DateTime loadedAtUtc, DateTime utcNow) =>
        rowCount > 0 && !IsFresh(rowCount, loadedAtUtc, utcNow);

    /// <summary>缓存行已落到当前 universe 的表格上才算展示可回归。</summary>
    public static bool HasPaintedRows(bool contentMatchesUniverse, int rowCount) =>
        contentMatchesUniverse && rowCount > 0;

    /// <summary>
    /// true=可按查询基金代码键恢复缓存。
    /// requireFresh 时要求在重拉窗内；传 false 时不校验新鲜度。
    /// </summary>
    public static bool CanRestoreBucket(int rowCount, DateTime loadedAtUtc, string cachedQueryFundCode, string currentQueryFundCode, DateTime utcNow, bool requireFresh = true)
    {
        if (rowCount <= 0)
        {
            return false;
        }

        if (requireFresh && !IsFresh(rowCount, loadedAtUtc, utcNow))
        {
            return false;
        }

        // Null and surrounding whitespace both normalize to empty, so a null cached code matches a
        // blank current code.
        var cached = (cachedQueryFundCode ?? string.Empty).Trim();
        var current = (currentQueryFundCode ?? string.Empty).Trim();
        return string.Equals(cached, current, StringComparison.OrdinalIgnoreCase);
    }
}
