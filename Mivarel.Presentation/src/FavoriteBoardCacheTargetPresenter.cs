/*
 * Maps a navigation universe to the four in-memory cache slots the favorite board writes: latest
 * hot, money hot, favorite and money favorite. FavoriteBoardCacheTargets only carries the four
 * slots it was built with, and Resolve picks them with a switch. Prewarm and final install that
 * read the same instance therefore land in the same slots.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 用户大模块看板在当前主壳下写入哪一份内存缓存。
/// 非 Favorites 页时，预热呈现与最终安装须依赖同一份 <see cref="FavoriteBoardCacheTargets"/>，
/// 避免只改名字、仍复用公众缓存槽位的问题。
/// </summary>
public sealed class FavoriteBoardCacheTargets
{
    public FavoriteBoardCacheTargets(
        FavoriteBoardCacheSlot latestHot,
        FavoriteBoardCacheSlot moneyHot,
        FavoriteBoardCacheSlot favorite,
        FavoriteBoardCacheSlot moneyFavorite)
    {
        LatestHot = latestHot;
        MoneyHot = moneyHot;
        Favorite = favorite;
        MoneyFavorite = moneyFavorite;
    }

    public FavoriteBoardCacheSlot LatestHot { get; }

    public FavoriteBoardCacheSlot MoneyHot { get; }

    public FavoriteBoardCacheSlot Favorite { get; }

    public FavoriteBoardCacheSlot MoneyFavorite { get; }
}

public static class FavoriteBoardCacheTargetPresenter
{
    /// <summary>
    /// Collective gets the four Collective slots. Shared takes the Private latest and favorite
    /// slots but the Shared money slots. Every other value, Public included, falls through to the
    /// Public slots, and so would any value added to the enum.
    /// </summary>
    public static FavoriteBoardCacheTargets Resolve(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => new FavoriteBoardCacheTargets(
                FavoriteBoardCacheSlot.CollectiveLatest,
                FavoriteBoardCacheSlot.CollectiveMoney,
                FavoriteBoardCacheSlot.CollectiveFavorite,
                FavoriteBoardCacheSlot.CollectiveMoneyFavorite),
            ChromeNavUniverse.Shared => new FavoriteBoardCacheTargets(
                FavoriteBoardCacheSlot.PrivateLatest,
                FavoriteBoardCacheSlot.SharedMoney,
                FavoriteBoardCacheSlot.PrivateFavorite,
                FavoriteBoardCacheSlot.SharedMoneyFavorite),
            _ => new FavoriteBoardCacheTargets(
                FavoriteBoardCacheSlot.PublicLatest,
                FavoriteBoardCacheSlot.PublicMoney,
                FavoriteBoardCacheSlot.PublicFavorite,
                FavoriteBoardCacheSlot.PublicMoneyFavorite)
        };
}
