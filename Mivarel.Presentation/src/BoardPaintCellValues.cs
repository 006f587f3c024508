/*
 * Bundles a fixed set of text values into one immutable value: identifying text, latest and
 * previous figures, and for each of ten periods a rise text plus two rank texts.
 */
namespace Mivarel.Presentation;

/// <summary>
/// As a readonly record struct, its 44 strings become init-only properties, and equality compares
/// every one of them. A with-expression copies the value and changes only the named fields. Nothing
/// checks for null, so a default instance holds null in every field.
/// </summary>
public readonly record struct BoardPaintCellValues(
    string NoText,
    string Code,
    string Name,
    string DisplayInvestType,
    string LatestDate,
    string LatestNav,
    string AccNav,
    string RiseText,
    string RisePctText,
    string CategoryRankText,
    string CategoryAllRankText,
    string PrevDate,
    string PrevNav,
    string PrevAccNav,
    string WeekRiseText,
    string WeekRankText,
    string WeekAllRankText,
    string MonthRiseText,
    string MonthRankText,
    string MonthAllRankText,
    string QuarterRiseText,
    string QuarterRankText,
    string QuarterAllRankText,
    string HalfYearRiseText,
    string HalfYearRankText,
    string HalfYearAllRankText,
    string YearRiseText,
    string YearRankText,
    string YearAllRankText,
    string ThisYearRiseText,
    string ThisYearRankText,
    string ThisYearAllRankText,
    string TwoYearRiseText,
    string TwoYearRankText,
    string TwoYearAllRankText,
    string ThreeYearRiseText,
    string ThreeYearRankText,
    string ThreeYearAllRankText,
    string FiveYearRiseText,
    string FiveYearRankText,
    string FiveYearAllRankText,
    string SinceInceptionRiseText,
    string SinceInceptionRankText,
    string SinceInceptionAllRankText
);
