/*
 * Builds the texts of the inline account-delete confirmation card by passing every string through
 * from MainWindowAccountRefreshCopyPresenter; only the body step adds logic, normalizing the
 * account name first.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 账户删除 inline 确认卡 presenter：提供标题、正文与按钮标签。
/// </summary>
public static class AccountDeleteConfirmPresenter
{
    /// <summary>卡片标题。</summary>
    public static string Title => MainWindowAccountRefreshCopyPresenter.DeleteConfirmTitle;

    /// <summary>卡片主按钮标签（确认删除）。</summary>
    public static string ConfirmButton => MainWindowAccountRefreshCopyPresenter.DeleteConfirmPrimary;

    /// <summary>卡片次按钮标签（取消）。</summary>
    public static string CancelButton => MainWindowAccountRefreshCopyPresenter.DeleteConfirmCancel;

    /// <summary>
    /// 卡片正文。接受当前账户显示名（trim + 空值回退），其余段落由
    /// <see cref="MainWindowAccountRefreshCopyPresenter.FormatDeleteConfirmBody"/> 统一拼接。
    /// </summary>
    public static string FormatBody(string accountName)
    {
        // Null, empty or whitespace-only names fall back to DeleteConfirmFallbackName; other names
        // are trimmed, so "  Savings " is passed on as "Savings".
        var safe = string.IsNullOrWhiteSpace(accountName)
            ? MainWindowAccountRefreshCopyPresenter.DeleteConfirmFallbackName
            : accountName.Trim();
        return MainWindowAccountRefreshCopyPresenter.FormatDeleteConfirmBody(safe);
    }

    /// <summary>
    /// 调用方 helper：把"用户是否触发了卡片主按钮"统一为 bool。
    /// </summary>
    public static bool IsConfirmed(bool primaryClicked) => primaryClicked;
}
