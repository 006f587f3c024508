namespace Mivarel.Presentation;

/// <summary>Fund-detail workspace may suppress startup progress overlay without weakening handoff invariants.</summary>
public static class StartupProgressOverlayGatePresenter
{
    /// <summary>
    /// The overlay blocks the UI only while no fund-detail workspace is open.
    /// </summary>
    public static bool ShouldBlockUi(bool fundDetailWorkspaceOpen)
        => !fundDetailWorkspaceOpen;

    /// <summary>
    /// A visible request is dropped when the UI should not be blocked (fund detail open); a hidden
    /// request always stays hidden.
    /// </summary>
    public static bool ResolveVisible(bool requestedVisible, bool shouldBlockUi)
        => requestedVisible && !shouldBlockUi ? false : requestedVisible;

    /// <summary>
    /// Once board assets are warmed or the fund catalog holds names,
    /// the overlay stays hidden for a fund-detail session.
    /// </summary>
    public static bool ShouldHideForFundDetailSession(bool boardShellWarmReady, int fundCatalogNameCount)
        => boardShellWarmReady || fundCatalogNameCount > 0;
}
