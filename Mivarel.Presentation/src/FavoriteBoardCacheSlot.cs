/*
 * Twelve slots numbered 0 to 11: four each for Public and Collective, two Private, and two Shared
 * money slots.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 自选 / 最新 / 货币盘面写入的内存缓存槽位（按市场口径）。
/// </summary>
public enum FavoriteBoardCacheSlot
{
    PublicLatest,
    PublicMoney,
    PublicFavorite,
    PublicMoneyFavorite,
    CollectiveLatest,
    CollectiveMoney,
    CollectiveFavorite,
    CollectiveMoneyFavorite,
    PrivateLatest,
    PrivateFavorite,
    SharedMoney,
    SharedMoneyFavorite
}
