/*
 * Holds the capacity rule for an axis-label width cache. The cache is cleared before an add once
 * its count reaches the limit.
 */
namespace Mivarel.Presentation;

/// <summary>轴标签宽度缓存容量策略。</summary>
public static class IndexMarketAxisLabelWidthCachePresenter
{
    /// <summary>
    /// With 2048 entries, ShouldClearBeforeAdd turns true from a count of 2048 on. A limit of 0 or
    /// less turns clearing off, and ResolveMaxEntries falls back to 2048 for a null or non-positive
    /// override.
    /// </summary>
    public const int MaxEntries = 2048;

    /// <param name="maxEntries">缓存上限；&lt;=0 时不清空。</param>
    public static bool ShouldClearBeforeAdd(int currentCount, int maxEntries = MaxEntries) =>
        currentCount >= maxEntries && maxEntries > 0;

    /// <summary>测与升级：直接读常量。</summary>
    public static int ResolveMaxEntries(int? overrideMax = null) =>
        overrideMax is > 0 ? overrideMax.Value : MaxEntries;
}
