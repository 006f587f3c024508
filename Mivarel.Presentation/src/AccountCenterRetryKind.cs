/*
 * Three enums name account center operations for retry or dispatch; both dispatch enums begin with
 * Unavailable, and the retry dispatch adds MissingLoginRequest.
 */
namespace Mivarel.Presentation;

public enum AccountCenterRetryKind
{
    None,
    Login,
    Logout,
    SavePreferences,
    ClearRecentFunds,
    ClearFavoriteFunds
}

public enum AccountCenterClearDispatchTarget
{
    Unavailable,
    ClearRecentFunds,
    ClearFavoriteFunds
}

public enum AccountCenterRetryDispatchTarget
{
    Unavailable,
    MissingLoginRequest,
    Login,
    Logout,
    SavePreferences,
    ClearRecentFunds,
    ClearFavoriteFunds
}
