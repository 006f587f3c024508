/*
 * Supplies the sync chip captions, each read from UiMessages.Get on every access with the Chinese
 * text passed as fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>同步 chip 中文单行。</summary>
public static class StatusBarSyncHealthCopyPresenter
{
    public static string Syncing => UiMessages.Get("StatusBarSyncHealthSyncing", "同步中");
    public static string Synced => UiMessages.Get("StatusBarSyncHealthSynced", "已同步");
    public static string Failed => UiMessages.Get("StatusBarSyncHealthFailed", "同步失败");
    public static string IdleCloud => UiMessages.Get("StatusBarSyncHealthIdleCloud", "云同步");
}
