/*
 * Supplies the account-management dialog texts. The switch-account label is taken from the route
 * copy presenter instead of a key of its own.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 户口管理对话框文案；账户切换默认名委托单一源 <see cref="AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount"/>。
/// </summary>
public static class AccountManageDialogCopyPresenter
{
    public static string SwitchAccount => AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount;

    public static string NoAccountYet => UiMessages.Get("AccountManageDialogNoAccountYet", "(尚无账户)");
}
