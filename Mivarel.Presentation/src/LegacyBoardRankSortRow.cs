/*
 * Holds one row of ranks keyed by a code, with a Type rank and an All rank for each of eleven
 * periods, from day through since inception.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Every parameter is a string, so positional arguments passed in the wrong order still compile.
/// </summary>
public sealed record LegacyBoardRankSortRow(
    string Code,
    string DayTypeRank,
    string DayAllRank,
    string WeekTypeRank,
    string WeekAllRank,
    string MonthTypeRank,
    string MonthAllRank,
    string QuarterTypeRank,
    string QuarterAllRank,
    string HalfYearTypeRank,
    string HalfYearAllRank,
    string YearTypeRank,
    string YearAllRank,
    string ThisYearTypeRank,
    string ThisYearAllRank,
    string TwoYearTypeRank,
    string TwoYearAllRank,
    string ThreeYearTypeRank,
    string ThreeYearAllRank,
    string FiveYearTypeRank,
    string FiveYearAllRank,
    string SinceInceptionTypeRank,
    string SinceInceptionAllRank);
