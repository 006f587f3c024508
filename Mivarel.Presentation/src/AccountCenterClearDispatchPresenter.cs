/*
 * Turns a retry kind into the dispatch plan for a clear operation. Only ClearRecentFunds and
 * ClearFavoriteFunds yield a plan with a target, a target name, a pending hint and a mid status;
 * every other kind gets Unavailable.
 */
namespace Mivarel.Presentation;

public static class AccountCenterClearDispatchPresenter
{
    public static AccountCenterClearDispatchPlan Build(AccountCenterRetryKind retryKind, bool isRetry)
    {
        // isRetry is passed into the plan and into each text builder, so the pending hint and mid
        // status can differ between a first attempt and a retry.
        return retryKind switch
        {
            AccountCenterRetryKind.ClearRecentFunds => AccountCenterClearDispatchPlan.Create(
                retryKind,
                isRetry,
                AccountCenterClearDispatchTarget.ClearRecentFunds,
                AccountCenterOperationTextHelper.ResolveClearTargetName(retryKind),
                AccountCenterOperationTextHelper.BuildClearRecentFundsPendingHintText(isRetry),
                AccountCenterOperationTextHelper.BuildClearRecentFundsPendingMidStatus(isRetry)),
            AccountCenterRetryKind.ClearFavoriteFunds => AccountCenterClearDispatchPlan.Create(
                retryKind,
                isRetry,
                AccountCenterClearDispatchTarget.ClearFavoriteFunds,
                AccountCenterOperationTextHelper.ResolveClearTargetName(retryKind),
                AccountCenterOperationTextHelper.BuildClearFavoriteFundsPendingHintText(isRetry),
                AccountCenterOperationTextHelper.BuildClearFavoriteFundsPendingMidStatus(isRetry)),
            _ => AccountCenterClearDispatchPlan.Unavailable(retryKind)
        };
    }
}
