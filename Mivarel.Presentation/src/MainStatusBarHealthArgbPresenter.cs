/*
 * Supplies four-byte colour tuples, opaque in the first byte, for the status-bar network and sync
 * indicators. The offline, sync-failed and sync-idle states switch to darker variants when
 * UiTypography.Current.Theme is Light. The other Resolve methods return the same colour in either
 * theme. Several states share a colour, such as online and synced, reconnecting and syncing, and
 * offline and failed.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class MainStatusBarHealthArgbPresenter
{
    public static (byte, byte, byte, byte) NetworkOnline => (255, 0, 214, 107);
    public static (byte, byte, byte, byte) NetworkDegraded => (255, 249, 168, 37);
    public static (byte, byte, byte, byte) NetworkReconnecting => (255, 14, 137, 216);
    public static (byte, byte, byte, byte) NetworkOffline => (255, 229, 57, 53);
    public static (byte, byte, byte, byte) SyncSyncing => (255, 14, 137, 216);
    public static (byte, byte, byte, byte) SyncSynced => (255, 0, 214, 107);
    public static (byte, byte, byte, byte) SyncFailed => (255, 229, 57, 53);
    public static (byte, byte, byte, byte) SyncIdle => (255, 139, 149, 163);
    public static (byte, byte, byte, byte) LightSyncIdle => (255, 91, 101, 114);
    public static (byte, byte, byte, byte) LightNetworkOffline => (255, 198, 40, 40);
    public static (byte, byte, byte, byte) LightSyncFailed => (255, 198, 40, 40);

    /// <summary>
    /// This is read on every theme-dependent Resolve call, so a theme switch takes effect on the
    /// next call.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte, byte, byte, byte) ResolveNetworkOnline() => NetworkOnline;

    public static (byte, byte, byte, byte) ResolveNetworkDegraded() => NetworkDegraded;

    public static (byte, byte, byte, byte) ResolveNetworkReconnecting() => NetworkReconnecting;

    public static (byte, byte, byte, byte) ResolveNetworkOffline() =>
        IsLight ? LightNetworkOffline : NetworkOffline;

    public static (byte, byte, byte, byte) ResolveSyncSyncing() => SyncSyncing;

    public static (byte, byte, byte, byte) ResolveSyncSynced() => SyncSynced;

    public static (byte, byte, byte, byte) ResolveSyncFailed() =>
        IsLight ? LightSyncFailed : SyncFailed;

    public static (byte, byte, byte, byte) ResolveSyncIdle() =>
        IsLight ? LightSyncIdle : SyncIdle;
}
