/*
 * One rule: autoLogin holds only with rememberPassword, so (false, true) normalizes to (false,
 * false).
 */
namespace Mivarel.Presentation;

/// <summary>
/// 登录壳「记住密码 / 自动登录」勾选的规范化：未记住密码时自动登录无法成立，一并关闭。
/// </summary>
public static class LoginShellAutoLoginPresenter
{
    public static (bool RememberPassword, bool AutoLogin) NormalizeFlags(bool rememberPassword, bool autoLogin)
        => (rememberPassword, rememberPassword && autoLogin);
}
