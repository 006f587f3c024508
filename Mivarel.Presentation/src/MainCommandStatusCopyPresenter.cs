/*
 * Provides status-bar copy for command feedback: three source prefixes, fallback texts for an
 * unknown command or an unnamed entry, and two formatters. One joins a prefix to text with a
 * full-width colon, and the other wraps an entry in the unsupported message. Every text comes from
 * UiMessages.Get with a Chinese default.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class MainCommandStatusCopyPresenter
{
    public static string PrefixMenu =>
        UiMessages.Get("MainCommandStatusPrefixMenu", "菜单");

    public static string PrefixToolbar =>
        UiMessages.Get("MainCommandStatusPrefixToolbar", "工具");

    public static string PrefixBoard =>
        UiMessages.Get("MainCommandStatusPrefixBoard", "主看板");

    public static string UnknownCommand =>
        UiMessages.Get("MainCommandStatusUnknownCommand", "未知命令");

    public static string DefaultUnsupportedEntry =>
        UiMessages.Get("MainCommandStatusDefaultUnsupportedEntry", "该菜单项");

    public static string FormatPrefixed(string prefix, string text) =>
        prefix + "：" + text;

    public static string FormatUnsupported(string entry) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("MainCommandStatusFormatUnsupported", "{0}：功能暂不可用"),
            entry);
}
