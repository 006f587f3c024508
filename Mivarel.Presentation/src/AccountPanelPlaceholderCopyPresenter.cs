/*
 * Supplies the placeholder texts, each read through UiMessages.Get with a built-in default, and
 * formats the empty and failure messages. The retry text and the failure prefix come from
 * AccountStatusCopyPresenter, so those strings stay identical to the status copy.
 */
using System;
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>三类空态/失败文案与动作文案的定稿，供展示层与 XAML 默认一致。</summary>
public static class AccountPanelPlaceholderCopyPresenter
{
    /// <summary>未登录提示。</summary>
    public static string NoAccountMessage =>
        UiMessages.Get("AccountPanelPlaceholderNoAccountMessage", "未登录：请先登录后再查看账户数据");

    /// <summary>未登录时账户入口文案。</summary>
    public static string ManageAction =>
        UiMessages.Get("AccountPanelPlaceholderManageAction", "账户管理");

    /// <summary>加载中主文案。</summary>
    public static string LoadingMessage =>
        UiMessages.Get("AccountPanelPlaceholderLoadingMessage", "正在加载…");

    /// <summary>空条目时缺省的标的名。</summary>
    public static string DefaultSubject =>
        UiMessages.Get("AccountPanelPlaceholderDefaultSubject", "数据");

    /// <summary>格式化「无数据」提示。</summary>
    public static string FormatEmpty(string subjectName)
    {
        // The localized template receives the subject at {0} with invariant culture; the default
        // template with the default subject gives 该账户暂无数据.
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountPanelPlaceholderFormatEmpty", "该账户暂无{0}"),
            subjectName);
    }

    /// <summary>重试动作文案。</summary>
    public static string RetryAction => AccountStatusCopyPresenter.RetryAction;

    /// <summary>失败态主提示格式化。</summary>
    public static string FormatFailureMessage(string? hintText)
    {
        var trimmed = (hintText ?? string.Empty).Trim();
        var prefix = AccountStatusCopyPresenter.LoadFailed;
        // Null or whitespace-only hints become the bare prefix, so the failure message is never
        // blank.
        if (trimmed.Length == 0)
        {
            return prefix;
        }

        // 提示未以「加载失败」开头时拼成「加载失败：原因」。
        if (!trimmed.StartsWith(prefix, StringComparison.Ordinal))
        {
            return prefix + "：" + trimmed;
        }

        // A hint that already begins with the prefix is returned trimmed, so the prefix is never
        // doubled.
        return trimmed;
    }
}
