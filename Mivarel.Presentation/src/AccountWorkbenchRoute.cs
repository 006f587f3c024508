/*
 * Immutable route value that pairs a route kind with the target tab text and a server command
 * kind. Static factories build one route per kind and leave the command kind at None, except
 * ServerPending, which always carries one. LegacyPurchaseEntry has no kind of its own and reuses
 * LegacyDealEntry. Record equality compares kind, tab and command kind, so two routes built the
 * same way compare equal.
 */
namespace Mivarel.Presentation;

public sealed record AccountWorkbenchRoute(
    AccountWorkbenchRouteKind Kind,
    string TargetTab,
    AccountWorkbenchServerCommandKind ServerCommandKind = AccountWorkbenchServerCommandKind.None)
{
    /// <summary>
    /// True only for routes from the ServerPending factories; ServerCommandKind then names the
    /// command that waits on the server.
    /// </summary>
    public bool IsServerPending => Kind == AccountWorkbenchRouteKind.ServerPending;

    /// <summary>
    /// Every kind except Unsupported counts as supported, including ServerPending and all legacy
    /// kinds.
    /// </summary>
    public bool IsSupported => Kind != AccountWorkbenchRouteKind.Unsupported;

    public static AccountWorkbenchRoute AccountOverview(string targetTab) =>
        new(AccountWorkbenchRouteKind.AccountOverview, targetTab);

    public static AccountWorkbenchRoute AccountCenter(string targetTab) =>
        new(AccountWorkbenchRouteKind.AccountCenter, targetTab);

    public static AccountWorkbenchRoute SwitchAccount(string targetTab) =>
        new(AccountWorkbenchRouteKind.SwitchAccount, targetTab);

    public static AccountWorkbenchRoute RefreshAccount(string targetTab) =>
        new(AccountWorkbenchRouteKind.RefreshAccount, targetTab);

    public static AccountWorkbenchRoute FavoriteFunds(string targetTab) =>
        new(AccountWorkbenchRouteKind.FavoriteFunds, targetTab);

    public static AccountWorkbenchRoute MoneyFavoriteFunds(string targetTab) =>
        new(AccountWorkbenchRouteKind.MoneyFavoriteFunds, targetTab);

    public static AccountWorkbenchRoute AccountAssets(string targetTab) =>
        new(AccountWorkbenchRouteKind.AccountAssets, targetTab);

    public static AccountWorkbenchRoute AccountReport(string targetTab) =>
        new(AccountWorkbenchRouteKind.AccountReport, targetTab);

    public static AccountWorkbenchRoute Help(string targetTab) =>
        new(AccountWorkbenchRouteKind.Help, targetTab);

    public static AccountWorkbenchRoute LegacyDealEntry(string targetTab) =>
        new(AccountWorkbenchRouteKind.LegacyDealEntry, targetTab);

    public static AccountWorkbenchRoute LegacyAccountCreate(string targetTab) =>
        new(AccountWorkbenchRouteKind.LegacyAccountCreate, targetTab);

    public static AccountWorkbenchRoute LegacyAccountManage(string targetTab) =>
        new(AccountWorkbenchRouteKind.LegacyAccountManage, targetTab);

    public static AccountWorkbenchRoute LegacyAccountRelativeSwitch(string targetTab) =>
        new(AccountWorkbenchRouteKind.LegacyAccountRelativeSwitch, targetTab);

    /// <summary>
    /// Returns exactly what LegacyDealEntry returns, so the result equals a LegacyDealEntry route
    /// with the same tab and callers cannot tell the two apart.
    /// </summary>
    public static AccountWorkbenchRoute LegacyPurchaseEntry(string targetTab) =>
        LegacyDealEntry(targetTab);

    /// <summary>
    /// The one-argument overload fixes the command kind to TradeWrite; use the two-argument
    /// overload for any other command.
    /// </summary>
    public static AccountWorkbenchRoute ServerPending(string targetTab) =>
        ServerPending(targetTab, AccountWorkbenchServerCommandKind.TradeWrite);

    /// <summary>
    /// The only factory that sets ServerCommandKind to something other than the None default.
    /// </summary>
    public static AccountWorkbenchRoute ServerPending(
        string targetTab,
        AccountWorkbenchServerCommandKind serverCommandKind) =>
        new(AccountWorkbenchRouteKind.ServerPending, targetTab, serverCommandKind);

    /// <summary>
    /// Kept as a route rather than null, so callers can still read the tab and test IsSupported.
    /// </summary>
    public static AccountWorkbenchRoute Unsupported(string targetTab) =>
        new(AccountWorkbenchRouteKind.Unsupported, targetTab);
}
