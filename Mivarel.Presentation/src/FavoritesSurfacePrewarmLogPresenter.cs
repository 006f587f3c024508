/*
 * Formats the one-line startup prewarm log with the code count, row counts per favorite cache and
 * elapsed milliseconds, using invariant culture. isoNow is inserted unchanged.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 预热落盘 plain 行：
/// <c>[yyyy-MM-dd HH:mm:ss] surface-prewarm key=WarmFavorites codes=…</c>（InvariantCulture）。
/// </summary>
public static class FavoritesSurfacePrewarmLogPresenter
{
    /// <summary>
    /// Only exactly zero is empty; a negative count counts as non-empty.
    /// </summary>
    public static bool IsEmpty(int codeCount) => codeCount == 0;

    public static string BuildOkStartupLog(
        string isoNow,
        int codes,
        int favRows,
        int moneyFavRows,
        int collectiveFavRows,
        int collectiveMoneyFavRows,
        long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmFavorites codes={codes} favRows={favRows}"
            + $" moneyFavRows={moneyFavRows} collectiveFav={collectiveFavRows} collectiveMoneyFav={collectiveMoneyFavRows} elapsedMs={elapsedMs}");
}
