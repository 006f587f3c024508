/*
 * Picks one panel placeholder from the login state, the latest hint, the row count and the loading
 * flag. The checks run in a fixed order and the first match wins. Texts come from
 * AccountPanelPlaceholderCopyPresenter.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>按登录、加载与数据条数解析面板占位状态，骨架态 3 条低对比度柱占位条。</summary>
public static class AccountPanelPlaceholderPresenter
{
    /// <summary>加载骨架行数固定为 3。</summary>
    public const int SkeletonRowCount = 3;

    /// <summary>
    /// 解析单组面板的占位状态：未登录 → 失败 → 有数据 → 加载中 → 无数据。
    /// </summary>
    /// <param name="isLoggedIn">是否已登录。</param>
    /// <param name="isLoading">该组是否加载中（错误提示优先于骨架）。</param>
    /// <param name="rowCount">可展示明细条数。</param>
    /// <param name="subject">无数据文案中的标的名；空为「数据」。</param>
    /// <param name="hintText">工作台最近一次提示（按严重度解析为错误时进入失败态）。</param>
    public static AccountPanelPlaceholder Resolve(
        bool isLoggedIn,
        bool isLoading,
        int rowCount,
        string? subject,
        string? hintText = null)
    {
        if (!isLoggedIn)
        {
            return new AccountPanelPlaceholder(
                AccountPanelPhase.NoAccount,
                AccountPanelPlaceholderCopyPresenter.NoAccountMessage,
                AccountPanelPlaceholderCopyPresenter.ManageAction,
                ShowSkeleton: false);
        }

        // An error hint outranks existing rows and loading, so a panel that has data still shows
        // Failed while that hint stands.
        if (AccountWorkbenchSectionPresenter.MapHintSeverity(hintText) == AccountWorkbenchHintSeverity.Error)
        {
            return new AccountPanelPlaceholder(
                AccountPanelPhase.Failed,
                AccountPanelPlaceholderCopyPresenter.FormatFailureMessage(hintText),
                AccountPanelPlaceholderCopyPresenter.RetryAction,
                ShowSkeleton: false);
        }

        // Rows outrank isLoading: a reload over existing rows shows Ready with no skeleton, while
        // zero or negative counts fall through.
        if (rowCount > 0)
        {
            return new AccountPanelPlaceholder(
                AccountPanelPhase.Ready,
                Message: string.Empty,
                ActionText: null,
                ShowSkeleton: false);
        }

        if (isLoading)
        {
            return new AccountPanelPlaceholder(
                AccountPanelPhase.Loading,
                AccountPanelPlaceholderCopyPresenter.LoadingMessage,
                ActionText: null,
                ShowSkeleton: true);
        }

        // A null or whitespace subject uses the default name; otherwise it is trimmed, e.g. "
        // funds " becomes "funds" in the empty message.
        var name = string.IsNullOrWhiteSpace(subject)
            ? AccountPanelPlaceholderCopyPresenter.DefaultSubject
            : subject.Trim();

        return new AccountPanelPlaceholder(
            AccountPanelPhase.Empty,
            AccountPanelPlaceholderCopyPresenter.FormatEmpty(name),
            ActionText: null,
            ShowSkeleton: false);
    }
}
