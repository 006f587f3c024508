/*
 * Decides whether the quick-filter table is pre-filled from a local rating file, and builds that
 * file's name from the normalized universe code.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基金评级快速筛选：进入页面时是否先从本地磁盘评级包填充表格。
/// </summary>
public static class FundRatingListDiskHydratePresenter
{
    public static bool ShouldHydrate(bool storeEmpty, int diskRowCount)
        => storeEmpty && diskRowCount > 0;

    public static string NormalizeUniverse(string universe)
    {
        if (string.IsNullOrWhiteSpace(universe))
            return "F";

        return universe.Trim().ToUpperInvariant();
    }

    /// <summary>
    /// Example: " h " gives "rating-H.json"; a blank universe gives "rating-F.json".
    /// </summary>
    public static string BuildFileName(string universe)
        => $"rating-{NormalizeUniverse(universe)}.json";
}
