/*
 * Formats the skip and force lines of the compare-enrich step, writing fill counts as filled/total
 * pairs in the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class BoardCompareEnrichLogPresenter
{
    public static string SkipMerged(
        int epoch,
        int filledWeekLatest,
        int latestCount,
        int filledWeekMoney,
        int moneyCount,
        int filledPrevNavMoney)
        => string.Create(CultureInfo.InvariantCulture,
            $"board-compare-enrich skip epoch={epoch} reason=handoff-compare-merged filledWeek={filledWeekLatest}/{latestCount} moneyWeek={filledWeekMoney}/{moneyCount} moneyPrevNav={filledPrevNavMoney}/{moneyCount}");

    /// <summary>
    /// The money week and prev-nav pairs share moneyCount as their total. latestCount is printed
    /// both as source and as the filledWeek total.
    /// </summary>
    public static string Force(
        string forceReason,
        int latestCount,
        int compareCount,
        int filledWeekLatest,
        int filledWeekMoney,
        int moneyCount,
        int filledPrevNavMoney,
        int epoch)
        => string.Create(CultureInfo.InvariantCulture,
            $"board-compare-enrich force reason={forceReason} source={latestCount} compare={compareCount} filledWeek={filledWeekLatest}/{latestCount} moneyWeek={filledWeekMoney}/{moneyCount} moneyPrevNav={filledPrevNavMoney}/{moneyCount} epoch={epoch}");
}
