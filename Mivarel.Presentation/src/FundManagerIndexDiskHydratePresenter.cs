/*
 * Decides whether rows read from disk should fill an empty store, and names that file from a
 * normalized universe code: null or blank gives index-F.json, and " q " gives index-Q.json.
 */
namespace Mivarel.Presentation;

/// <summary>本地索引盘投影逻辑。</summary>
public static class FundManagerIndexDiskHydratePresenter
{
    public static bool ShouldHydrate(bool storeEmpty, int diskRowCount)
        => storeEmpty && diskRowCount > 0;

    public static string NormalizeUniverse(string? universe)
        => string.IsNullOrWhiteSpace(universe) ? "F" : universe.Trim().ToUpperInvariant();

    public static string BuildFileName(string? universe)
        => $"index-{NormalizeUniverse(universe)}.json";
}
