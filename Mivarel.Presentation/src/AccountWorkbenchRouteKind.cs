/*
 * Fifteen routes numbered 0 to 14 with Unsupported as the default; their numbers differ from
 * AccountWorkbenchRouteOpenActionTarget.
 */
namespace Mivarel.Presentation;

/// <summary>账户工作台页签解析后的路由。</summary>
public enum AccountWorkbenchRouteKind
{
    Unsupported,
    ServerPending,
    AccountOverview,
    AccountCenter,
    SwitchAccount,
    RefreshAccount,
    FavoriteFunds,
    MoneyFavoriteFunds,
    AccountAssets,
    AccountReport,
    Help,
    LegacyDealEntry,
    LegacyAccountCreate,
    LegacyAccountManage,
    LegacyAccountRelativeSwitch
}
