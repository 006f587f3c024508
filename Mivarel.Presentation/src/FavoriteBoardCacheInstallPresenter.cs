/*
 * Uses the hot codes only if hot has a source and codeCount is positive. Also formats the prewarm
 * source tag.
 */
namespace Mivarel.Presentation;

public static class FavoriteBoardCacheInstallPresenter
{
    public static bool ShouldTakeFromHot(bool hotHasSource, int codeCount) =>
        hotHasSource && codeCount > 0;

    public static string BuildSourceText(int sourceCount) =>
        $"favorite-prewarm count={sourceCount}";
}
