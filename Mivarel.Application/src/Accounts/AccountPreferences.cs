using System;
using System.Collections.Generic;

namespace Mivarel.Application.Accounts;

/// <summary>
/// Login and display preferences; every member is init-only, so a change means building a new
/// instance.
/// </summary>
public sealed class AccountPreferences
{
    public string Username { get; init; } = string.Empty;
    /// <summary>
    /// Defaults to an empty array, so readers never meet null.
    /// </summary>
    public IReadOnlyList<string> RecentUsernames { get; init; } = Array.Empty<string>();

    /// <summary>Remember username at login.</summary>
    public bool RememberUsername { get; init; } = true;

    /// <summary>Remember password at login (when true). When false, saved password is cleared and login does not auto-login.</summary>
    public bool RememberPassword { get; init; } = true;

    public bool AutoLogin { get; init; }

    /// <summary>Hide the cleared-at-end column on fund interval results. Null = next scan UI default applies.</summary>
    public bool? HideFundIntervalClearedAtEnd { get; init; }

    /// <summary>Hide the full-redeem column on fund interval results. Null = next scan UI default applies.</summary>
    public bool? HideFundIntervalFullRedeem { get; init; }

    /// <summary>Hide the full-redeem column on valuation holdings. Null = next scan UI default applies.</summary>
    public bool? HideValuationFullRedeem { get; init; }
    /// <summary>
    /// Held as plain text here; RememberPassword decides whether it is kept.
    /// </summary>
    public string Password { get; init; } = string.Empty;
    public string AppNodeBaseUrlOverride { get; init; } = string.Empty;
    public string VersionOverride { get; init; } = string.Empty;
}
