/*
 * Produces updated copies of AccountPreferences for a login, a password change, login-shell flag
 * changes, merging incoming preferences, and toggling the three hide switches. Each writer goes
 * through Clone, which copies every field from the existing preferences unless an override is
 * given, re-sanitizes the app node URL and fills missing hide flags with defaults. Recent
 * usernames are kept as a trimmed list of at most eight, with duplicates removed ignoring case.
 * BuildRecentUsernames puts a new name first, while NormalizeRecentUsernames keeps the stored
 * order.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 账户凭据持久化规则。
/// </summary>
public static class AccountCredentialPersistence
{
    /// <summary>最近登录用户名最大条数。</summary>
    public const int MaxRecentUsernames = 8;

    /// <summary>登录成功后持久化：用户名始终写回；「记住密码」为假时清空密码并关闭自动登录。</summary>
    public static AccountPreferences PersistAfterLogin(
        AccountPreferences existing,
        string username,
        string password,
        bool rememberPassword,
        bool? autoLogin = null)
    {
        ArgumentNullException.ThrowIfNull(existing);

        // A null or blank username is stored as empty, and BuildRecentUsernames then skips it, so
        // the recent list comes only from the stored names.
        var normalizedUser = username?.Trim() ?? string.Empty;
        // An explicit autoLogin argument wins over the stored value, but turning off
        // remember-password forces auto-login off whatever was passed.
        var resolvedAutoLogin = autoLogin ?? existing.AutoLogin;
        if (!rememberPassword)
        {
            resolvedAutoLogin = false;
        }

        // The password is passed as an empty string rather than null, because Clone treats null as
        // "keep existing" and would keep the old saved password. Example: recent ["bob","Amy"]
        // with username " amy " gives ["amy","bob"], because "Amy" matches ignoring case and is
        // skipped.
        return Clone(
            existing,
            username: normalizedUser,
            recentUsernames: BuildRecentUsernames(existing.RecentUsernames, normalizedUser, existing.Username),
            rememberUsername: true,
            rememberPassword: rememberPassword,
            password: rememberPassword ? password ?? string.Empty : string.Empty,
            autoLogin: resolvedAutoLogin);
    }

    public static AccountPreferences WithLoginShellFlags(AccountPreferences existing, bool rememberPassword, bool autoLogin)
    {
        ArgumentNullException.ThrowIfNull(existing);
        // Only the two login-shell flags change. The other fields are copied by Clone, and the
        // recent list is normalized again.
        var (normalizedRemember, resolvedAutoLogin) = LoginShellAutoLoginPresenter.NormalizeFlags(rememberPassword, autoLogin);

        return Clone(existing, rememberPassword: normalizedRemember, autoLogin: resolvedAutoLogin);
    }

    /// <summary>改密成功后刷新本地保存的密码。</summary>
    public static AccountPreferences PersistAfterPasswordChange(AccountPreferences existing, string newPassword)
    {
        ArgumentNullException.ThrowIfNull(existing);

        // If the password is not remembered, the same instance comes back and the new password is
        // never stored.
        if (!existing.RememberPassword)
        {
            return existing;
        }

        return Clone(existing, password: newPassword ?? string.Empty);
    }

    /// <summary>
    /// 传入的偏好可能不含本机密码明文；写回时保留本地已保存的 password。
    /// </summary>
    public static AccountPreferences PreserveLocalPasswordSecrets(AccountPreferences incoming, AccountPreferences existing)
    {
        ArgumentNullException.ThrowIfNull(incoming);
        ArgumentNullException.ThrowIfNull(existing);

        // Username, auto-login, URL override and version come from incoming. The remember flag and
        // password come from existing, so incoming preferences without the plaintext cannot wipe
        // the saved secret. The recent list is rebuilt from the existing list and the existing
        // username, not the incoming one. A null incoming version becomes empty and so replaces
        // the stored value.
        return Clone(
            existing,
            username: incoming.Username ?? string.Empty,
            recentUsernames: NormalizeRecentUsernames(existing.RecentUsernames, existing.Username),
            rememberUsername: true,
            rememberPassword: existing.RememberPassword,
            password: existing.Password ?? string.Empty,
            autoLogin: incoming.AutoLogin,
            appNodeBaseUrlOverride: AppNodeBaseUrlAllowlistPresenter.SanitizeOrClear(incoming.AppNodeBaseUrlOverride),
            versionOverride: incoming.VersionOverride ?? string.Empty);
    }

    /// <summary>仅更新基金区间「已结束」隐藏子开关，保留其余偏好字段。</summary>
    public static AccountPreferences WithHideFundIntervalCleared(AccountPreferences existing, bool hideClearedAtEnd)
    {
        ArgumentNullException.ThrowIfNull(existing);

        return Clone(existing, hideFundIntervalClearedAtEnd: hideClearedAtEnd);
    }

    /// <summary>仅更新基金区间「全部赎回」隐藏子开关，保留其余偏好字段。</summary>
    public static AccountPreferences WithHideFundIntervalFullRedeem(AccountPreferences existing, bool hideFullRedeem)
    {
        ArgumentNullException.ThrowIfNull(existing);

        return Clone(existing, hideFundIntervalFullRedeem: hideFullRedeem);
    }

    /// <summary>仅更新成交估值「全部赎回」隐藏开关，保留其余偏好字段。</summary>
    public static AccountPreferences WithHideValuationFullRedeem(AccountPreferences existing, bool hideFullRedeem)
    {
        ArgumentNullException.ThrowIfNull(existing);

        return Clone(existing, hideValuationFullRedeem: hideFullRedeem);
    }

    /// <summary>解析「已结束」隐藏开关；旧偏好缺省为 <c>true</c>。</summary>
    public static bool ResolveHideFundIntervalCleared(AccountPreferences preferences)
    {
        ArgumentNullException.ThrowIfNull(preferences);

        // Clone fills null flags with these same defaults, so the resolvers only matter for
        // preferences that were not built by Clone.
        return preferences.HideFundIntervalClearedAtEnd ?? true;
    }

    /// <summary>解析「全部赎回」隐藏开关；旧偏好缺省为 <c>false</c>。</summary>
    public static bool ResolveHideFundIntervalFullRedeem(AccountPreferences preferences)
    {
        ArgumentNullException.ThrowIfNull(preferences);

        return preferences.HideFundIntervalFullRedeem ?? false;
    }

    /// <summary>解析成交估值「全部赎回」隐藏开关；旧偏好缺省为 <c>true</c>。</summary>
    public static bool ResolveHideValuationFullRedeem(AccountPreferences preferences)
    {
        ArgumentNullException.ThrowIfNull(preferences);

        return preferences.HideValuationFullRedeem ?? true;
    }

    /// <summary>
    /// Keeps the input order and drops blanks. For duplicates that differ only in case, the first
    /// spelling wins. The fallback is appended only if it is new, then the list is cut to eight.
    /// </summary>
    public static IReadOnlyList<string> NormalizeRecentUsernames(IReadOnlyList<string>? recent, string fallbackUsername)
    {
        var seen = new List<string>(MaxRecentUsernames);
        if (recent is not null)
        {
            foreach (var item in recent)
            {
                AppendUnique(seen, item);
            }
        }

        AppendUnique(seen, fallbackUsername);
        TrimRecent(seen);
        return seen;
    }

    /// <summary>
    /// The new username goes first, followed by the existing entries in order and then the
    /// fallback, so the new spelling replaces an older spelling that differs only in case. With
    /// eight stored names and a new distinct one, the ninth entry (the last stored one) is dropped.
    /// </summary>
    public static IReadOnlyList<string> BuildRecentUsernames(
        IReadOnlyList<string>? existingRecent,
        string username,
        string? fallbackUsername = null)
    {
        var seen = new List<string>(MaxRecentUsernames);
        InsertFrontUnique(seen, username);
        if (existingRecent is not null)
        {
            foreach (var item in existingRecent)
            {
                AppendUnique(seen, item);
            }
        }

        AppendUnique(seen, fallbackUsername);
        TrimRecent(seen);
        return seen;
    }

    private static void InsertFrontUnique(List<string> target, string? username)
    {
        var normalized = username?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalized))
        {
            return;
        }

        // Only the first match is removed, which is enough because the list is kept free of
        // duplicates.
        RemoveIgnoreCase(target, normalized);
        target.Insert(0, normalized);
    }

    private static void AppendUnique(List<string> target, string? username)
    {
        var normalized = username?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalized))
        {
            return;
        }

        if (ContainsIgnoreCase(target, normalized))
        {
            return;
        }

        target.Add(normalized);
    }

    private static void RemoveIgnoreCase(List<string> target, string username)
    {
        for (var i = 0; i < target.Count; i++)
        {
            if (string.Equals(target[i], username, StringComparison.OrdinalIgnoreCase))
            {
                target.RemoveAt(i);
                return;
            }
        }
    }

    private static bool ContainsIgnoreCase(List<string> target, string username)
    {
        for (var i = 0; i < target.Count; i++)
        {
            if (string.Equals(target[i], username, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static void TrimRecent(List<string> target)
    {
        // Removes from the end, so the entries that were appended last are dropped first.
        while (target.Count > MaxRecentUsernames)
        {
            target.RemoveAt(target.Count - 1);
        }
    }

    /// <summary>
    /// A null argument means "keep the existing value", so to clear a string a caller must pass an
    /// empty string. If recentUsernames is null, the list is rebuilt through
    /// NormalizeRecentUsernames, so every clone comes out deduplicated and capped. When a hide flag
    /// is null in both the argument and the existing preferences, it gets the defaults true, false,
    /// true, matching the Resolve methods.
    /// </summary>
    private static AccountPreferences Clone(
        AccountPreferences existing,
        string? username = null,
        IReadOnlyList<string>? recentUsernames = null,
        bool? rememberUsername = null,
        bool? rememberPassword = null,
        string? password = null,
        bool? autoLogin = null,
        string? appNodeBaseUrlOverride = null,
        string? versionOverride = null,
        bool? hideFundIntervalClearedAtEnd = null,
        bool? hideFundIntervalFullRedeem = null,
        bool? hideValuationFullRedeem = null) =>
        new()
        {
            Username = username ?? existing.Username ?? string.Empty,
            RecentUsernames = recentUsernames
                ?? NormalizeRecentUsernames(existing.RecentUsernames, existing.Username),
            RememberUsername = rememberUsername ?? existing.RememberUsername,
            RememberPassword = rememberPassword ?? existing.RememberPassword,
            Password = password ?? existing.Password ?? string.Empty,
            AutoLogin = autoLogin ?? existing.AutoLogin,
            AppNodeBaseUrlOverride = AppNodeBaseUrlAllowlistPresenter.SanitizeOrClear(
                appNodeBaseUrlOverride ?? existing.AppNodeBaseUrlOverride),
            VersionOverride = versionOverride ?? existing.VersionOverride ?? string.Empty,
            HideFundIntervalClearedAtEnd = hideFundIntervalClearedAtEnd ?? existing.HideFundIntervalClearedAtEnd ?? true,
            HideFundIntervalFullRedeem = hideFundIntervalFullRedeem ?? existing.HideFundIntervalFullRedeem ?? false,
            HideValuationFullRedeem = hideValuationFullRedeem ?? existing.HideValuationFullRedeem ?? true,
        };
}
