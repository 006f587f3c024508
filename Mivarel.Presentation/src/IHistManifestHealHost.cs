/*
 * Supplies the heal controller's inputs and side effects. These are the data root and threshold
 * date, the watch and favorite fund code lists, and the query for funds behind a threshold. It
 * also provides warmup and version-reconcile scheduling, the manifest fund count, an
 * active-version read with an error out value, status text and two log sinks.
 */
namespace Mivarel.Presentation;

/// <summary>
/// HistManifestHealController 所需的宿主能力（由 Shell 实现并传入）：落后基金的查询、预热与版本对账调度。
/// </summary>
public interface IHistManifestHealHost
{
    string ResolveDataRoot();

    int ResolveThresholdYmd();

    IReadOnlyList<string> BuildWatchFundCodes();

    IReadOnlyList<string> ListFundsBehind(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd);

    void LogStaleFunds(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd, string logTag);

    void ScheduleWarmup(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd);

    void LogNavStore(string message);

    void LogWarn(string message);

    void SetStatus(string text);

    IReadOnlyList<string> ReadFavoriteFundCodes();

    int LoadManifestFundCount(string dataRoot);

    bool TryReadActiveVersion(string dataRoot, out string? activeVersion, out string? error);

    void ScheduleVersionReconcile(string dataRoot, string activeVersion, string versionDir);
}
