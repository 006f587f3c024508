/*
 * Turns login state and an optional explicit hint into a plan that tells the UI whether to load
 * the anonymous fallback and which hint text to show, if any.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Remote status UI feedback only.</summary>
public static class AccountRemoteStatusHintPresenter
{
    public static AccountRemoteStatusHintPlan Build(bool hasLoginCredentials, bool isLoggedIn, string? explicitHint)
    {
        // Credentials without a login win over everything else, and this is the only case that
        // sets the fallback flag.
        if (hasLoginCredentials && !isLoggedIn)
        {
            return new AccountRemoteStatusHintPlan(true, AccountCenterOperationTextHelper.BuildLoginFallbackHintText(explicitHint));
        }

        if (!string.IsNullOrWhiteSpace(explicitHint))
        {
            return new AccountRemoteStatusHintPlan(false, explicitHint);
        }

        return isLoggedIn
            ? new AccountRemoteStatusHintPlan(false, AccountCenterOperationTextHelper.BuildAccountStatusSyncedHintText())
            : new AccountRemoteStatusHintPlan(false, null);
    }
}

public sealed record AccountRemoteStatusHintPlan(bool ShouldLoadAnonymousFallback, string? HintText);
