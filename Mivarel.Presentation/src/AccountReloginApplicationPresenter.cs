/*
 * Turns failure feedback into a plan for the relogin UI. When the feedback does not require
 * relogin, the plan has ShouldApply false and every text empty. Otherwise it carries hint texts
 * for the account center, assets and report pages, the operation status detail, the retry and
 * mid-status texts, and a stopped realtime-mode text.
 */
namespace Mivarel.Presentation;

public static class AccountReloginApplicationPresenter
{
    public static AccountReloginApplicationPlan Build(AccountFailureFeedback feedback)
    {
        if (!feedback.RequireRelogin)
        {
            return AccountReloginApplicationPlan.NotRequired();
        }

        // Every argument after the first is a string, so these must follow the record's positional
        // order exactly; swapping two would still compile.
        return new AccountReloginApplicationPlan(
            true,
            AccountCenterOperationTextHelper.BuildReloginHintText(),
            AccountPageFailureTextHelper.BuildAssetsReloginHintText(),
            AccountPageFailureTextHelper.BuildReportReloginHintText(),
            AccountCenterOperationTextHelper.BuildReloginStatusDetail(),
            AccountCenterOperationTextHelper.BuildReloginRetryHint(),
            AccountCenterOperationTextHelper.BuildReloginMidStatus(),
            AccountRealtimeStatusTextHelper.BuildModeStoppedText());
    }
}

public sealed record AccountReloginApplicationPlan(
    bool ShouldApply,
    string AccountCenterHintText,
    string AccountAssetsHintText,
    string AccountReportHintText,
    string OperationStatusDetail,
    string RetryHint,
    string MidStatus,
    string RealtimeModeText)
{
    /// <summary>
    /// Uses empty strings rather than nulls, so each text property of a not-required plan is
    /// non-null.
    /// </summary>
    public static AccountReloginApplicationPlan NotRequired()
        => new(false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
}
