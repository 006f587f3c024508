/*
 * Holds one board row as display text: identity and classification fields, latest and previous
 * values, the daily change, and a change and rank pair for each period from one week to since
 * inception. Every value except one flag is a string, so no number is parsed or formatted here.
 */
namespace Mivarel.Application;

public sealed record NavBoardRow
{
    public string NoText { get; init; } = string.Empty;
    public string Code { get; init; } = string.Empty;
    public string Name { get; init; } = string.Empty;
    public string InvestType { get; init; } = string.Empty;
    public string InvestStyle { get; init; } = string.Empty;
    public string LatestDate { get; init; } = string.Empty;
    public string LatestNav { get; init; } = string.Empty;
    public string AccNav { get; init; } = string.Empty;
    public string RiseText { get; init; } = string.Empty;
    public string RisePctText { get; init; } = string.Empty;
    /// <summary>
    /// Kept apart from the text fields because RisePctText is only a string and cannot say by
    /// itself whether the row can be ordered by daily change.
    /// </summary>
    public bool IsDayCompareSortable { get; init; }
    public string CategoryRankText { get; init; } = string.Empty;
    /// <summary>
    /// From here down, fields default to "---", the same placeholder NavBoardRankParts.Empty uses,
    /// while the fields above default to empty strings, so an unset value here still shows as
    /// "---".
    /// </summary>
    public string PrevDate { get; init; } = "---";
    public string PrevNav { get; init; } = "---";
    public string PrevAccNav { get; init; } = "---";
    public string WeekRiseText { get; init; } = "---";
    public string WeekRankText { get; init; } = "---";
    public string MonthRiseText { get; init; } = "---";
    public string MonthRankText { get; init; } = "---";
    public string QuarterRiseText { get; init; } = "---";
    public string QuarterRankText { get; init; } = "---";
    public string HalfYearRiseText { get; init; } = "---";
    public string HalfYearRankText { get; init; } = "---";
    public string YearRiseText { get; init; } = "---";
    public string YearRankText { get; init; } = "---";
    public string ThisYearRiseText { get; init; } = "---";
    public string ThisYearRankText { get; init; } = "---";
    public string TwoYearRiseText { get; init; } = "---";
    public string TwoYearRankText { get; init; } = "---";
    public string ThreeYearRiseText { get; init; } = "---";
    public string ThreeYearRankText { get; init; } = "---";
    public string FiveYearRiseText { get; init; } = "---";
    public string FiveYearRankText { get; init; } = "---";
    public string SinceInceptionRiseText { get; init; } = "---";
    public string SinceInceptionRankText { get; init; } = "---";
}
