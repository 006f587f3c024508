/*
 * Supplies the status text for repairing index data packs, covering clearing and redownloading all
 * packs or redownloading one index code. Fixed messages come from UiMessages.Get by key, and the
 * code-specific ones are formatted under the invariant culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指数包修复状态文案（v3.0.6）。</summary>
public static class MainWindowIndexBinSyncCopyPresenter
{
    public static string ClearingLocal => UiMessages.Get("MainWindowIndexBinSyncClearingLocal", "数据修复：正在清除本地指数数据包…");

    public static string Redownloading => UiMessages.Get("MainWindowIndexBinSyncRedownloading", "数据修复：正在重新下载指数数据包…");

    public static string RepairDone => UiMessages.Get("MainWindowIndexBinSyncRepairDone", "数据修复完成（指数数据包已重新同步）");

    public static string RepairFailedPrefix => UiMessages.Get("MainWindowIndexBinSyncRepairFailedPrefix", "数据修复失败：");

    public static string NeedOpenIndex => UiMessages.Get("MainWindowIndexBinSyncNeedOpenIndex", "修复当前指数：请先在指数页打开一只（单只日K）再试"); // dotnet-ui-copy-ignore: 菜单动作含“单只日K”说明

    /// <summary>
    /// Plain concatenation, not string.Format: braces in message pass through untouched, and a null
    /// message leaves just the prefix.
    /// </summary>
    public static string FormatRepairFailed(string message) => RepairFailedPrefix + message; // dotnet-ui-copy-ignore: 与错误原文拼接

    public static string FormatRedownloadingCode(string code) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainWindowIndexBinSyncFormatRedownloadingCode", "修复当前指数：正在重新下载 {0} …"), code); // dotnet-ui-copy-ignore: 文案模板

    /// <summary>
    /// The template receives code as {0} and the error message as {1}.
    /// </summary>
    public static string FormatCodeFailed(string code, string message) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainWindowIndexBinSyncFormatCodeFailed", "修复 {0} 失败：{1}"), code, message); // dotnet-ui-copy-ignore: 文案模板

    /// <summary>
    /// bytes is a long printed in full without digit grouping, e.g. 1048576 stays 1048576.
    /// </summary>
    public static string FormatCodeDone(string code, long bytes) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainWindowIndexBinSyncFormatCodeDone", "修复完成：{0} 已重新下载（{1} 字节）"), code, bytes); // dotnet-ui-copy-ignore: 文案模板
}
