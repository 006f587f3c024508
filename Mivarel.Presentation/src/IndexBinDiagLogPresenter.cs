using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Builds lightweight diagnostic log strings for index snapshot cache lifecycle events.
/// </summary>
public static class IndexBinDiagLogPresenter
{
    /// <summary>
    /// Builds a log string indicating that all memory snapshots were invalidated
    /// with the given number of installed snapshot instances.
    /// </summary>
    /// <param name="installedCount">The number of currently installed snapshot instances.</param>
    public static string BuildCacheMemoryInvalidatedLog(int installedCount)
        => string.Create(CultureInfo.InvariantCulture, $"cache memory invalidated bins={installedCount}");
}
