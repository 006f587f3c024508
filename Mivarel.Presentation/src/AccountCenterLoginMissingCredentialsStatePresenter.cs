/*
 * Builds the error state for a login that lacks credentials. It reuses the login fallback texts
 * and picks the detail and mid status by whether the attempt is a retry.
 */
namespace Mivarel.Presentation;

public static class AccountCenterLoginMissingCredentialsStatePresenter
{
    public static AccountCenterLoginMissingCredentialsStatePlan Build(bool isRetry)
    {
        // The fallback detail is passed to BuildRetryFailureDetail along with isRetry and the
        // Login retry kind, and that helper picks the final detail.
        var fallbackDetail = AccountCenterOperationTextHelper.BuildLoginFallbackFailureDetail();

        // Tone is always Error. A retry's MidStatus pairs the Login retry kind with the fallback
        // failure reason, while a first attempt uses the fallback mid status.
        return new AccountCenterLoginMissingCredentialsStatePlan(
            HintText: AccountCenterOperationTextHelper.BuildLoginMissingCredentialsHintText(),
            Detail: AccountCenterOperationTextHelper.BuildRetryFailureDetail(
                isRetry,
                AccountCenterRetryKind.Login,
                fallbackDetail),
            Tone: AccountOperationStatusTone.Error,
            MidStatus: isRetry
                ? AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(
                    AccountCenterRetryKind.Login,
                    AccountCenterOperationTextHelper.BuildLoginFallbackFailureReason())
                : AccountCenterOperationTextHelper.BuildLoginFallbackFailureMidStatus(),
            RetryHint: AccountCenterOperationTextHelper.BuildLoginFallbackRetryHint());
    }
}

public sealed record AccountCenterLoginMissingCredentialsStatePlan(
    string HintText,
    string Detail,
    AccountOperationStatusTone Tone,
    string MidStatus,
    string RetryHint);
