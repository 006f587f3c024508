/*
 * Same names as the route kinds except Unavailable, but in another order (FavoriteFunds is 1 here
 * and 6 there), so casting numbers between them mismatches.
 */
namespace Mivarel.Presentation;

/// <summary>账户工作台路由的打开目标（与路由类型一一对应，另加 Unavailable）。</summary>
public enum AccountWorkbenchRouteOpenActionTarget
{
    Unavailable,
    FavoriteFunds,
    MoneyFavoriteFunds,
    AccountOverview,
    AccountCenter,
    SwitchAccount,
    RefreshAccount,
    AccountAssets,
    AccountReport,
    LegacyDealEntry,
    LegacyAccountCreate,
    LegacyAccountManage,
    LegacyAccountRelativeSwitch,
    ServerPending,
    Help
}
