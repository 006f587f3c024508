/*
 * Picks hint texts for session changes: a logout that is part of an account switch gets the
 * switch-account hint instead of the plain logout success hint.
 */
namespace Mivarel.Presentation;

public static class AccountCenterSessionTransitionHintPresenter
{
    public static string BuildLoginFallbackHint() => AccountCenterOperationTextHelper.BuildLoginFallbackHintText();

    public static string BuildLogoutSuccessHint(bool isAccountSwitchLogout) =>
        isAccountSwitchLogout
            ? AccountCenterOperationTextHelper.BuildSwitchAccountHintText()
            : AccountCenterOperationTextHelper.BuildLogoutSuccessHintText();
}
