namespace Mivarel.Presentation;

/// <summary>
/// NavBinSyncController 所需的宿主能力（由 Shell 实现并传入）：状态栏、日志、数据根与地址解析、热盘面失效。
/// </summary>
public interface INavBinSyncControllerHost
{
    bool IsSyncEnabled { get; }

    void SetStatus(string text);

    void LogNavStore(string message);

    void LogWarn(string tag, string message);

    void LogError(string tag, Exception ex);

    void InvalidateHotBoardCaches();

    void MarkFinalizePending();

    string ResolveDataRoot();

    /// <summary>Receives the manifest's relative paths; the result is still filtered for safe paths.</summary>
    IEnumerable<string> BuildManifestSweepTargets(IEnumerable<string> manifestRelativePaths);

    /// <summary>Blank when no latest.json URL is configured.</summary>
    string? ResolveLatestUrl();

    /// <summary>Local publish folder used when no latest URL is configured.</summary>
    string? ResolvePublishRoot();

    Task<string?> ResolveAccessTokenAsync(CancellationToken cancellationToken);

    void ApplyAccessToken(string? token);

    IEnumerable<string?> ReadLocalLatestDates();
}
