/*
 * Maps the kind of operation a user asked to retry onto a dispatch plan that says whether the kind
 * was recognised, whether it should actually run, and which target runs it. Login is the only kind
 * with a precondition: without a stored login request it yields a handled plan that must not
 * dispatch. Any kind not listed in the switch gets a plan that is unhandled and does not dispatch.
 */
namespace Mivarel.Presentation;

public static class AccountCenterRetryDispatchPresenter
{
    public static AccountCenterRetryDispatchPlan Build(
        AccountCenterRetryKind retryKind,
        bool hasLoginRequest)
    {
        // Each listed kind other than Login maps to the target of the same name. The discard arm
        // catches any other value, including enum values cast from integers outside the defined
        // members.
        return retryKind switch
        {
            AccountCenterRetryKind.Login => hasLoginRequest
                ? AccountCenterRetryDispatchPlan.Create(retryKind, AccountCenterRetryDispatchTarget.Login)
                : AccountCenterRetryDispatchPlan.MissingLoginRequest(),
            AccountCenterRetryKind.Logout => AccountCenterRetryDispatchPlan.Create(
                retryKind,
                AccountCenterRetryDispatchTarget.Logout),
            AccountCenterRetryKind.SavePreferences => AccountCenterRetryDispatchPlan.Create(
                retryKind,
                AccountCenterRetryDispatchTarget.SavePreferences),
            AccountCenterRetryKind.ClearRecentFunds => AccountCenterRetryDispatchPlan.Create(
                retryKind,
                AccountCenterRetryDispatchTarget.ClearRecentFunds),
            AccountCenterRetryKind.ClearFavoriteFunds => AccountCenterRetryDispatchPlan.Create(
                retryKind,
                AccountCenterRetryDispatchTarget.ClearFavoriteFunds),
            _ => AccountCenterRetryDispatchPlan.Unavailable(retryKind)
        };
    }
}

/// <summary>
/// IsHandled false marks a kind that has no retry path. IsHandled true with ShouldDispatch false
/// marks a known kind that cannot run right now.
/// </summary>
public sealed record AccountCenterRetryDispatchPlan(
    bool IsHandled,
    bool ShouldDispatch,
    AccountCenterRetryKind RetryKind,
    AccountCenterRetryDispatchTarget Target)
{
    public static AccountCenterRetryDispatchPlan Create(
        AccountCenterRetryKind retryKind,
        AccountCenterRetryDispatchTarget target)
    {
        return new AccountCenterRetryDispatchPlan(
            IsHandled: true,
            ShouldDispatch: true,
            RetryKind: retryKind,
            Target: target);
    }

    /// <summary>
    /// RetryKind is fixed to Login, matching the Login arm of Build that selects this plan when no
    /// login request exists.
    /// </summary>
    public static AccountCenterRetryDispatchPlan MissingLoginRequest()
    {
        return new AccountCenterRetryDispatchPlan(
            IsHandled: true,
            ShouldDispatch: false,
            RetryKind: AccountCenterRetryKind.Login,
            Target: AccountCenterRetryDispatchTarget.MissingLoginRequest);
    }

    public static AccountCenterRetryDispatchPlan Unavailable(AccountCenterRetryKind retryKind)
    {
        return new AccountCenterRetryDispatchPlan(
            IsHandled: false,
            ShouldDispatch: false,
            RetryKind: retryKind,
            Target: AccountCenterRetryDispatchTarget.Unavailable);
    }
}
