/*
 * Checks typed text against the session's login id or user name, ignoring case and surrounding
 * spaces on the typed side only.
 */
using System;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>判断输入的登录号/用户名是否与当前登录会话一致（分析页门禁用）。</summary>
public static class AccountSessionLoginMatchPresenter
{
    public static bool Matches(bool isLoggedIn, string? loginId, string? userName, string? typedUsername)
    {
        // A logged-out session or blank input never matches, even when the stored ids are empty
        // too.
        if (!isLoggedIn || string.IsNullOrWhiteSpace(typedUsername))
        {
            return false;
        }

        var typed = typedUsername.Trim();
        return string.Equals(loginId, typed, StringComparison.OrdinalIgnoreCase)
            || string.Equals(userName, typed, StringComparison.OrdinalIgnoreCase);
    }
}
