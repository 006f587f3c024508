namespace Mivarel.Presentation;

/// <summary>
/// 净值包本地导入：状态行与按钮文案的拼装（取消、安装中、成功、失败）。
/// </summary>
public static class NavPackageImportStatusTextHelper
{
    /// <summary>
    /// 取消时的状态行文案。
    /// </summary>
    public static string BuildCanceledStatus() => NavPackageImportStatusCopyPresenter.Canceled;

    /// <summary>
    /// 安装中的状态行文案。
    /// </summary>
    public static string BuildInstallingStatus() => NavPackageImportStatusCopyPresenter.Installing;

    /// <summary>
    /// 文件夹选择确认按钮文案。
    /// </summary>
    public static string BuildFolderPickerCommitButtonText() =>
        NavPackageImportStatusCopyPresenter.FolderPickerCommit;

    /// <summary>
    /// 成功路径状态行：非空白消息取 trim 后的值，空白 / null 取默认文案。
    /// </summary>
    public static string BuildSuccessStatus(string? message) =>
        !string.IsNullOrWhiteSpace(message)
            ? message.Trim()
            : NavPackageImportStatusCopyPresenter.SuccessDefault;

    /// <summary>
    /// 失败路径状态行：原因空白 / null 时使用「原因未知」。
    /// </summary>
    public static string BuildFailureStatus(string? reason)
    {
        // A non-blank reason is trimmed before formatting, so surrounding whitespace never appears
        // inside the failure line.
        var trimmed = string.IsNullOrWhiteSpace(reason) ? NavPackageImportStatusCopyPresenter.UnknownReason : reason.Trim();
        return NavPackageImportStatusCopyPresenter.FormatFailure(trimmed);
    }
}
