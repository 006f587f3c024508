/*
 * Builds the initial account center state from saved preferences and environment values: the
 * username to display, the version text, the credentials for the first status load and the
 * starting hint. Credentials are passed on only when auto login is on and both the username and
 * the password are non-blank.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public sealed record AccountCenterLaunchState(
    string DisplayUsername,
    string VersionText,
    MainStatusLoadOptions StatusOptions,
    string HintText);

public sealed class AccountCenterLaunchPresenter
{
    public AccountCenterLaunchState Build(
        AccountPreferences preferences,
        string? envUsername,
        string? envPassword,
        string? envVersion,
        string defaultVersion)
    {
        ArgumentNullException.ThrowIfNull(preferences);

        // A remembered but blank username falls back to the environment value. For example, an
        // environment value of " u1 " gives "u1", and a null environment value gives an empty
        // string.
        var username = preferences.RememberUsername
            && !string.IsNullOrWhiteSpace(preferences.Username)
                ? preferences.Username.Trim()
                : envUsername?.Trim() ?? string.Empty;
        // The version comes from a non-blank override first, then a non-blank environment value,
        // then the default, and each is trimmed.
        var versionText = !string.IsNullOrWhiteSpace(preferences.VersionOverride)
            ? preferences.VersionOverride.Trim()
            : string.IsNullOrWhiteSpace(envVersion)
                ? defaultVersion.Trim()
                : envVersion.Trim();

        if (!preferences.AutoLogin)
        {
            return new AccountCenterLaunchState(
                username,
                versionText,
                new MainStatusLoadOptions(string.Empty, string.Empty, versionText),
                AccountStatusCopyPresenter.AnonymousContinue);
        }

        var password = envPassword?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
        {
            return new AccountCenterLaunchState(
                username,
                versionText,
                new MainStatusLoadOptions(string.Empty, string.Empty, versionText),
                AccountCenterOperationCopyPresenter.AutoLoginNoPassword);
        }

        return new AccountCenterLaunchState(
            username,
            versionText,
            new MainStatusLoadOptions(username, password, versionText),
            AccountCenterOperationCopyPresenter.AutoLoginTrying);
    }
}
