/*
 * Builds one NavBoardRow from values the caller has already formatted as text. Map copies each
 * argument into the property of the same meaning and does no parsing, trimming, defaulting or
 * validation, so all formatting has to happen before the call.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

public static class NavBoardRowMapPresenter
{
    /// <summary>
    /// Nearly every parameter is a string, so swapping two arguments still compiles and silently
    /// puts data in the wrong column. The order is: identity and latest values, the day change,
    /// previous values, then a rise/rank pair for each period from week through since inception.
    /// </summary>
    public static NavBoardRow Map(
        string noText,
        string code,
        string name,
        string investType,
        string investStyle,
        string latestDate,
        string latestNav,
        string accNav,
        string riseText,
        string risePctText,
        bool isDayCompareSortable,
        string categoryRankText,
        string prevDate,
        string prevNav,
        string prevAccNav,
        string weekRiseText,
        string weekRankText,
        string monthRiseText,
        string monthRankText,
        string quarterRiseText,
        string quarterRankText,
        string halfYearRiseText,
        string halfYearRankText,
        string yearRiseText,
        string yearRankText,
        string thisYearRiseText,
        string thisYearRankText,
        string twoYearRiseText,
        string twoYearRankText,
        string threeYearRiseText,
        string threeYearRankText,
        string fiveYearRiseText,
        string fiveYearRankText,
        string sinceInceptionRiseText,
        string sinceInceptionRankText)
    {
        // Every argument is stored exactly as received, so null or empty strings reach the row
        // unchanged. IsDayCompareSortable is the only field that is not text.
        return new NavBoardRow
        {
            NoText = noText,
            Code = code,
            Name = name,
            InvestType = investType,
            InvestStyle = investStyle,
            LatestDate = latestDate,
            LatestNav = latestNav,
            AccNav = accNav,
            RiseText = riseText,
            RisePctText = risePctText,
            IsDayCompareSortable = isDayCompareSortable,
            CategoryRankText = categoryRankText,
            PrevDate = prevDate,
            PrevNav = prevNav,
            PrevAccNav = prevAccNav,
            WeekRiseText = weekRiseText,
            WeekRankText = weekRankText,
            MonthRiseText = monthRiseText,
            MonthRankText = monthRankText,
            QuarterRiseText = quarterRiseText,
            QuarterRankText = quarterRankText,
            HalfYearRiseText = halfYearRiseText,
            HalfYearRankText = halfYearRankText,
            YearRiseText = yearRiseText,
            YearRankText = yearRankText,
            ThisYearRiseText = thisYearRiseText,
            ThisYearRankText = thisYearRankText,
            TwoYearRiseText = twoYearRiseText,
            TwoYearRankText = twoYearRankText,
            ThreeYearRiseText = threeYearRiseText,
            ThreeYearRankText = threeYearRankText,
            FiveYearRiseText = fiveYearRiseText,
            FiveYearRankText = fiveYearRankText,
            SinceInceptionRiseText = sinceInceptionRiseText,
            SinceInceptionRankText = sinceInceptionRankText
        };
    }
}
