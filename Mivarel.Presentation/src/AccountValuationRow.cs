/*
 * Immutable per-fund row holding preformatted text columns alongside decimal sort keys.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Trailing parameters are optional: sort keys default to null, MarketValue to zero, IsFullRedeem
/// to false and YesterdayRefNavText to three dashes.
/// </summary>
public sealed record AccountValuationRow(
    string FundCode,
    string FundName,
    decimal Share,
    string GuZhiDateText,
    string GuZhiTimeText,
    string EstimatedNavText,
    string EstimatedChangePctText,
    string EstimatedPnLText,
    string ActualNavText,
    string ActualChangePctText,
    string ActualPnLText,
    string DeviationPctText,
    decimal? EstimatedChangePctSortKey = null,
    decimal? DeviationPctSortKey = null,
    decimal MarketValue = 0m,
    string DisplayText = "",
    bool IsFullRedeem = false,
    string YesterdayRefNavText = "---");
