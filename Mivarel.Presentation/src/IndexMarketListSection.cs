/*
 * default(IndexMarketListSection) is AShareBroad (0), not the member named Default (3).
 */
namespace Mivarel.Presentation;

/// <summary>A 股指数列表分区；数值写入目录缓存（IndexMarketCatalogCacheRow.Sec），不可改动。</summary>
public enum IndexMarketListSection
{
    AShareBroad = 0,
    AShareBenchmark = 1,
    AShareIndustry = 2,
    Default = 3
}
