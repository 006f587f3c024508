namespace Mivarel.Presentation;

/// <summary>
/// 网络可用性缓存策略的判定（TTL 与失败兜底）。
/// </summary>
public static class NetworkAvailabilityCachePresenter
{
    /// <summary>
    /// 缓存 TTL（5 分钟，毫秒）。
    /// </summary>
    public const int DefaultCacheTtlMs = 5 * 60 * 1000;

    /// <summary>
    /// 有缓存且距缓存时刻<b>严格小于</b> TTL 时为新鲜。
    /// </summary>
    public static bool IsFresh(bool hasCachedValue, long nowTick, long cachedTick, int ttlMs)
        => hasCachedValue && (nowTick - cachedTick) < ttlMs;

    /// <summary>
    /// <see cref="IsFresh"/> 的取反。
    /// </summary>
    public static bool IsStale(bool hasCachedValue, long nowTick, long cachedTick, int ttlMs)
        => !IsFresh(hasCachedValue, nowTick, cachedTick, ttlMs);

    /// <summary>
    /// 探测成功时采用探测结果，否则返回 <c>true</c>。
    /// </summary>
    public static bool ResolveSyncResult(bool probed, bool probeResult)
        => probed ? probeResult : true;

    /// <summary>
    /// 有缓存时返回缓存值，否则返回 <c>true</c>。
    /// </summary>
    public static bool ResolveCachedOrDefault(bool hasCachedValue, bool cachedResult)
        => hasCachedValue ? cachedResult : true;

    /// <summary>
    /// 异步探测失败时的兜底，等价于 <see cref="ResolveCachedOrDefault"/>。
    /// </summary>
    public static bool ResolveAsyncFailResult(bool hasCachedValue, bool cachedResult)
        => ResolveCachedOrDefault(hasCachedValue, cachedResult);
}
