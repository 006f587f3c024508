/*
 * Picks the first matching force reason from fill counts. It checks the money-source fill rates
 * first, then the size of the latest source, then its week fill rate, and falls back to a general
 * reason.
 */
namespace Mivarel.Presentation;

public static class BoardCompareEnrichForceReasonPresenter
{
    public static string Resolve(
        int moneySourceCount,
        int latestSourceCount,
        int filledWeekInMoneySource,
        int filledPrevNavInMoneySource,
        int filledWeekInLatestSource)
    {
        if (moneySourceCount > 0)
        {
            // For example, 100 money rows with 84 filled weeks gives 84 < 85 and returns the week
            // reason.
            if (filledWeekInMoneySource < moneySourceCount * 0.85)
                return "low-money-week-fill-rate";
            if (filledPrevNavInMoneySource < moneySourceCount * 0.85)
                return "low-money-prev-nav-fill-rate";
        }

        if (latestSourceCount < 1000)
            return "sparse-latest";

        if (filledWeekInLatestSource < latestSourceCount * 0.85)
            return "low-latest-week-fill-rate";

        return "low-compare-fill-rate";
    }
}
