namespace Mivarel.Presentation;

/// <summary>
/// What <see cref="IndexBinSyncPanelController"/> needs from the window shell: status text, logs,
/// the published latest.json URL, the local bin cache folder and the index currently open.
/// </summary>
public interface IIndexBinSyncPanelHost
{
    bool IsStartupSyncEnabled { get; }

    void SetStatus(string text);

    void LogInfo(string message);

    void LogWarn(string message);

    void LogError(Exception ex);

    string ResolveLatestUrl();

    /// <summary>Null when no index is open.</summary>
    string? ResolveOpenIndexCode();

    string ResolveCacheDirectory();

    void ReopenIndex(string code);
}
