/*
 * Builds the login fallback detail and retry hint by calling two text helpers, neither of which
 * takes an argument.
 */
namespace Mivarel.Presentation;

public static class AccountCenterLoginFallbackOutcomePresenter
{
    public static AccountCenterLoginFallbackOutcomePlan Build()
        => new(
            Detail: AccountCenterOperationTextHelper.BuildLoginFallbackFailureDetail(),
            RetryHint: AccountCenterOperationTextHelper.BuildLoginFallbackRetryHint());
}

public sealed record AccountCenterLoginFallbackOutcomePlan(string Detail, string RetryHint);
