/*
 * Provides the main window's chrome texts: the idle sync-bar status, the overview hint, the
 * application title and the lead-ins for cloud-sync failure messages. Each is fetched through
 * UiMessages.Get on every read.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主窗口底部同步条、概况顶栏与 <c>Title</c> 后缀常量（<c>UiMessage</c> 邻域）。</summary>
public static class MainWindowChromeCopyPresenter
{
    public static string SyncBarIdle => UiMessages.Get("MainWindowChromeSyncBarIdle", "账户云同步 · 空闲");

    public static string OverviewHintDefault => UiMessages.Get(
        "MainWindowChromeOverviewHintDefault",
        "概况：总资产 / 日盈亏 / 统计日（不含公告资讯）。");

    public static string AppTitle => UiMessages.Get("MainWindowChromeAppTitle", "基金大师");

    /// <summary>
    /// Each failure kind has a Prefix form that starts the message and a Join form, beginning with
    /// a semicolon, for adding a further item after one already written.
    /// </summary>
    public static string CloudIncompletePrefix => UiMessages.Get("MainWindowChromeCloudIncompletePrefix", "云同步未完成：");
    public static string CloudIncompleteJoin => UiMessages.Get("MainWindowChromeCloudIncompleteJoin", "；云同步未完成：");
    public static string CloudExceptionPrefix => UiMessages.Get("MainWindowChromeCloudExceptionPrefix", "云同步异常：");
    public static string CloudExceptionJoin => UiMessages.Get("MainWindowChromeCloudExceptionJoin", "；云同步异常：");
}
