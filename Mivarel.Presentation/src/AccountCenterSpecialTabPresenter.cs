/*
 * Builds the display plans for two special account center tabs, a pending server command and help.
 * Each plan bundles a hint, a status detail, a tone and a mid status from the shared text helper.
 */
namespace Mivarel.Presentation;

public static class AccountCenterSpecialTabPresenter
{
    public static AccountCenterSpecialTabPlan BuildServerCommandPending(AccountWorkbenchRoute route)
    {
        // Only the server command texts vary, by route, and both plans use the Neutral tone.
        return new AccountCenterSpecialTabPlan(
            AccountCenterOperationTextHelper.BuildServerCommandPendingHintText(route),
            AccountCenterOperationTextHelper.BuildServerCommandPendingDetail(route),
            AccountOperationStatusTone.Neutral,
            AccountCenterOperationTextHelper.BuildServerCommandPendingMidStatus(route));
    }

    public static AccountCenterSpecialTabPlan BuildHelp()
    {
        return new AccountCenterSpecialTabPlan(
            AccountCenterOperationTextHelper.BuildAccountHelpHintText(),
            AccountCenterOperationTextHelper.BuildAccountHelpDetail(),
            AccountOperationStatusTone.Neutral,
            AccountCenterOperationTextHelper.BuildAccountHelpMidStatus());
    }
}

public sealed record AccountCenterSpecialTabPlan(
    string HintText,
    string OperationStatusDetail,
    AccountOperationStatusTone OperationStatusTone,
    string MidStatus);
