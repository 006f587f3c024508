/*
 * Records whether a route can be opened and where. Create sets IsHandled to true with the given
 * target; Unavailable sets it to false with the Unavailable target. Both keep the route.
 */
namespace Mivarel.Presentation;

public sealed record AccountWorkbenchRouteOpenActionPlan(
    bool IsHandled,
    AccountWorkbenchRoute Route,
    AccountWorkbenchRouteOpenActionTarget Target)
{
    public static AccountWorkbenchRouteOpenActionPlan Create(
        AccountWorkbenchRoute route,
        AccountWorkbenchRouteOpenActionTarget target) => new(true, route, target);

    public static AccountWorkbenchRouteOpenActionPlan Unavailable(AccountWorkbenchRoute route) => new(
        false,
        route,
        AccountWorkbenchRouteOpenActionTarget.Unavailable);
}
