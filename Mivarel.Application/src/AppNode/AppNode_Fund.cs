/*
 * Holds one fund's readings for a trade date and the prior date, plus anchors for periods such as
 * week, month, quarter and since; each anchor pairs an optional date with three optional numbers.
 */
namespace Mivarel.Application.AppNode;

public sealed record FundBoardNavAsOfItem(string FundCode, string FundName, string InvestType, string TradeDate, double? F2, double? F3, double? F8, string PrevDate, double? PrevF2, double? PrevF3, double? PrevF8, string? WeekDate = null, double? WeekF2 = null, double? WeekF3 = null, double? WeekF8 = null, string? MonthDate = null, double? MonthF2 = null, double? MonthF3 = null, double? MonthF8 = null, FundBoardNavAnchor Quarter = default, FundBoardNavAnchor HalfYear = default, FundBoardNavAnchor Year = default, FundBoardNavAnchor ThisYear = default, FundBoardNavAnchor TwoYear = default, FundBoardNavAnchor ThreeYear = default, FundBoardNavAnchor FiveYear = default, FundBoardNavAnchor Since = default);

public readonly record struct FundBoardNavAnchor(string? Date = null, double? F2 = null, double? F3 = null, double? F8 = null)
{
    /// <summary>
    /// True if any field is set; a default anchor, with all fields null, reports false.
    /// </summary>
    public bool HasValue => !string.IsNullOrWhiteSpace(Date) || F2.HasValue || F3.HasValue || F8.HasValue;
}
