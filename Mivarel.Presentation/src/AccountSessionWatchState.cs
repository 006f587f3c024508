/*
 * Records which access token and login id the account watch is bound to, plus a suppression flag
 * and cached realtime text. Matches compares both values ordinally, so any case or character
 * difference counts as a change of login.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 账户 watch 定时器的访问令牌绑定与抑制状态。
/// </summary>
public sealed class AccountSessionWatchState
{
    public string AccessToken { get; set; } = string.Empty;
    public string LoginId { get; set; } = string.Empty;

    /// <summary>
    /// watch 过程中是否抑制。
    /// </summary>
    public bool Suppressed { get; set; }

    /// <summary>实时模式文案缓存；清理时恢复默认文案。</summary>
    public string RealtimeModeText { get; set; } = AccountPageInitialTextPresenter.BuildRealtimeModeText();

    public bool Matches(string accessToken, string loginId) =>
        string.Equals(AccessToken, accessToken, StringComparison.Ordinal)
        && string.Equals(LoginId, loginId, StringComparison.Ordinal);

    public void Bind(string accessToken, string loginId)
    {
        // Null becomes empty, so after Bind(null, null) a call to Matches(null, null) returns
        // false.
        AccessToken = accessToken ?? string.Empty;
        LoginId = loginId ?? string.Empty;
    }

    public void ClearCredentials()
    {
        AccessToken = string.Empty;
        LoginId = string.Empty;
    }

    public void Clear()
    {
        Suppressed = false;
        ClearCredentials();
        RealtimeModeText = AccountPageInitialTextPresenter.BuildRealtimeModeText();
    }
}
