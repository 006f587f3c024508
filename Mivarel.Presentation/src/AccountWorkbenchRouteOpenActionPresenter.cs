/*
 * Turns a resolved workbench route into an open-action plan by choosing a target from the route's
 * kind. Each listed kind maps to the target of the same name. The plan carries the route
 * unchanged, so the caller still has its target tab. Kinds that are not listed produce an
 * unhandled plan.
 */
namespace Mivarel.Presentation;

public static class AccountWorkbenchRouteOpenActionPresenter
{
    /// <summary>
    /// The match uses route.Kind alone; the target tab plays no part here. For example, a Help
    /// route yields a handled plan targeting Help. A new route kind needs its own arm here,
    /// otherwise it falls to the discard arm and yields IsHandled false with the Unavailable
    /// target.
    /// </summary>
    public static AccountWorkbenchRouteOpenActionPlan Build(AccountWorkbenchRoute route) => route.Kind switch
    {
        AccountWorkbenchRouteKind.FavoriteFunds => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.FavoriteFunds),
        AccountWorkbenchRouteKind.MoneyFavoriteFunds => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.MoneyFavoriteFunds),
        AccountWorkbenchRouteKind.AccountOverview => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.AccountOverview),
        AccountWorkbenchRouteKind.AccountCenter => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.AccountCenter),
        AccountWorkbenchRouteKind.SwitchAccount => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.SwitchAccount),
        AccountWorkbenchRouteKind.RefreshAccount => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.RefreshAccount),
        AccountWorkbenchRouteKind.AccountAssets => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.AccountAssets),
        AccountWorkbenchRouteKind.AccountReport => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.AccountReport),
        AccountWorkbenchRouteKind.LegacyDealEntry => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.LegacyDealEntry),
        AccountWorkbenchRouteKind.LegacyAccountCreate => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.LegacyAccountCreate),
        AccountWorkbenchRouteKind.LegacyAccountManage => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.LegacyAccountManage),
        AccountWorkbenchRouteKind.LegacyAccountRelativeSwitch => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.LegacyAccountRelativeSwitch),
        AccountWorkbenchRouteKind.ServerPending => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.ServerPending),
        AccountWorkbenchRouteKind.Help => AccountWorkbenchRouteOpenActionPlan.Create(
            route, AccountWorkbenchRouteOpenActionTarget.Help),
        _ => AccountWorkbenchRouteOpenActionPlan.Unavailable(route),
    };
}
