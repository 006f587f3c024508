/*
 * Decides whether a loaded, non-empty report page is recent enough to skip auto-refresh.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 季报页「已载入且数据未过新鲜期则可跳过自动刷新」判定。
/// </summary>
public static class SeasonReportFreshnessPresenter
{
    public static readonly TimeSpan ReloadAfter = TimeSpan.FromMinutes(10);

    /// <summary>
    /// The strict &lt; makes a page loaded exactly 10 minutes ago stale.
    /// </summary>
    public static bool HasLoadedContent(bool initialized, int rowCount, DateTime loadedAtUtc, DateTime utcNow)
        => initialized && rowCount > 0 && utcNow - loadedAtUtc < ReloadAfter;
}
