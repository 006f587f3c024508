/*
 * Eleven periods, Day through SinceInception, each contribute a same-type rank followed by an
 * all-market rank, so even values are type ranks and odd values are all-market ranks.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 盘面排名列：各区间的同类排名与全市场排名。
/// </summary>
public enum LegacyBoardRankColumn
{
    DayTypeRank,
    DayAllRank,
    WeekTypeRank,
    WeekAllRank,
    MonthTypeRank,
    MonthAllRank,
    QuarterTypeRank,
    QuarterAllRank,
    HalfYearTypeRank,
    HalfYearAllRank,
    YearTypeRank,
    YearAllRank,
    ThisYearTypeRank,
    ThisYearAllRank,
    TwoYearTypeRank,
    TwoYearAllRank,
    ThreeYearTypeRank,
    ThreeYearAllRank,
    FiveYearTypeRank,
    FiveYearAllRank,
    SinceInceptionTypeRank,
    SinceInceptionAllRank
}
