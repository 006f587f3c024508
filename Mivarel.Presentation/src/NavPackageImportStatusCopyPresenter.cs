/*
 * Supplies the status texts for importing a NAV package, each read from UiMessages by key with a
 * built-in Chinese default. Because every property is expression-bodied, each access calls
 * UiMessages.Get again rather than caching the result.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 净值包本地导入状态行文案，经 <see cref="Mivarel.Application.Ui.UiMessages.Get"/> 读取（带默认值）。
/// </summary>
public static class NavPackageImportStatusCopyPresenter
{
    public static string Canceled =>
        UiMessages.Get("NavPackageImportStatusCanceled", "本地净值导入：已取消。");

    public static string Installing =>
        UiMessages.Get("NavPackageImportStatusInstalling", "本地净值导入：正在安装数据包...");

    public static string FolderPickerCommit =>
        UiMessages.Get("NavPackageImportStatusFolderPickerCommit", "导入净值数据");

    public static string SuccessDefault =>
        UiMessages.Get("NavPackageImportStatusSuccessDefault", "本地净值导入：已完成。");

    public static string UnknownReason =>
        UiMessages.Get("NavPackageImportStatusUnknownReason", "原因未知");

    /// <summary>
    /// The template is formatted with the invariant culture. A replacement template must keep the
    /// {0} placeholder for the reason, because a malformed template makes string.Format throw.
    /// </summary>
    public static string FormatFailure(string reason) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("NavPackageImportStatusFormatFailure", "本地净值导入失败：{0}"),
            reason);
}
