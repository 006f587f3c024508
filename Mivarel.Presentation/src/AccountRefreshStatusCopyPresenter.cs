/*
 * Holds labels for the account refresh status, each fetched from UiMessages by key at access time,
 * with a Chinese fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class AccountRefreshStatusCopyPresenter
{
    public static string AnonymousAccess => UiMessages.Get("AccountRefreshStatusAnonymousAccess", "匿名访问");

    public static string Initial => UiMessages.Get("AccountRefreshStatusInitial", "最近刷新：尚未执行");

    public static string DetailRunning => UiMessages.Get("AccountRefreshStatusDetailRunning", "进行中");

    public static string DetailSkippedPrefix => UiMessages.Get("AccountRefreshStatusDetailSkippedPrefix", "跳过：");

    public static string DetailSuccessPrefix => UiMessages.Get("AccountRefreshStatusDetailSuccessPrefix", "成功");

    public static string DetailFailurePrefix => UiMessages.Get("AccountRefreshStatusDetailFailurePrefix", "失败：");

    public static string RecentRefreshPrefix => UiMessages.Get("AccountRefreshStatusRecentRefreshPrefix", "最近刷新：");

    public static string DeferredTag => UiMessages.Get("AccountRefreshStatusDeferredTag", "写后快照回拉延后");

    /// <summary>
    /// Holds only an opening full-width parenthesis and the success word, unlike
    /// DetailSuccessPrefix, which has no parenthesis.
    /// </summary>
    public static string SuccessMarker => UiMessages.Get("AccountRefreshStatusSuccessMarker", "（成功");

    /// <summary>
    /// Composed from two lookups, so a localized prefix and a localized anonymous label combine
    /// without a separate key.
    /// </summary>
    public static string DetailSkippedAnonymous => DetailSkippedPrefix + AnonymousAccess;
}
