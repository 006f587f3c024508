/*
 * Numbers are explicit; AShareStar, declared last, is 7, after Unknown at 6.
 */
namespace Mivarel.Presentation;

/// <summary>外部指数分类；数值写入目录缓存（IndexMarketCatalogCacheRow.Cat），不可改动。</summary>
public enum IndexMarketCategory
{
    AShare = 0,
    HongKong = 1,
    US = 2,
    CommoditySpot = 3,
    NonUS = 4,
    Crypto = 5,
    Unknown = 6,
    AShareStar = 7
}
