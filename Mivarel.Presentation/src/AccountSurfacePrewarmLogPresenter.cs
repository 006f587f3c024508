/*
 * Formats the startup log line for the account surface prewarm, giving total and per-section
 * timings under the WarmAccount key. The invariant culture keeps the numbers locale-independent.
 * dealPrewarm is appended as given as the last field, so any key=value structure in it must come
 * from the caller.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class AccountSurfacePrewarmLogPresenter
{
    public static string BuildOkStartupLog(
        string isoNow,
        long elapsedMs,
        long overviewMs,
        long assetsMs,
        long reportMs,
        long favMs,
        long moneyFavMs,
        long centerMs,
        string dealPrewarm) =>
        string.Create(CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmAccount elapsedMs={elapsedMs} overview={overviewMs} assets={assetsMs} report={reportMs} fav={favMs} moneyFav={moneyFavMs} center={centerMs} {dealPrewarm}");
}
