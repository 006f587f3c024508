/*
 * Turns an operation kind and a retry flag into a pending plan: each Build method asks the text
 * helper for a hint and a mid-status, passing isRetry through unchanged, and packs the two strings
 * into an immutable record.
 */
namespace Mivarel.Presentation;

public static class AccountCenterOperationPendingPresenter
{
    public static AccountCenterOperationPendingPlan BuildLogin(bool isRetry)
    {
        return new AccountCenterOperationPendingPlan(
            AccountCenterOperationTextHelper.BuildLoginPendingHintText(isRetry),
            AccountCenterOperationTextHelper.BuildLoginPendingMidStatus(isRetry));
    }

    public static AccountCenterOperationPendingPlan BuildLogout(bool isRetry)
    {
        return new AccountCenterOperationPendingPlan(
            AccountCenterOperationTextHelper.BuildLogoutPendingHintText(isRetry),
            AccountCenterOperationTextHelper.BuildLogoutPendingMidStatus(isRetry));
    }

    public static AccountCenterOperationPendingPlan BuildSavePreferences(bool isRetry)
    {
        return new AccountCenterOperationPendingPlan(
            AccountCenterOperationTextHelper.BuildSavePreferencesPendingHintText(isRetry),
            AccountCenterOperationTextHelper.BuildSavePreferencesPendingMidStatus(isRetry));
    }
}

/// <summary>
/// Both members are declared non-nullable, unlike the progress and state plans, so a pending step
/// is expected to supply both a hint and a mid-status.
/// </summary>
public sealed record AccountCenterOperationPendingPlan(
    string HintText,
    string MidStatus);
