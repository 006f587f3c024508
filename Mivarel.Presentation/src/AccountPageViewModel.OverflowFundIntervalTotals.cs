/*
 * Declares an immutable positional record that holds one fund's interval report row as
 * preformatted strings, pairing begin and end values with period figures, plus a display tone and
 * optional trailing members.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Only the trailing parameters have defaults, so callers must supply every text field and the
/// tone. Omitted flags are false, Metrics and MoneyAnnualizedPctText are null, and
/// EndAutoCarryDelta is zero. As a record, two rows are equal when all their members are equal.
/// </summary>
public sealed record AccountReportFundIntervalRow(
    string FundCode,
    string FundName,
    string BeginDateText,
    string EndDateText,
    string BeginShareText,
    string EndShareText,
    string BeginNavText,
    string EndNavText,
    string BeginMarketValueText,
    string EndMarketValueText,
    string BeginProfitText,
    string EndProfitText,
    string BeginYieldPctText,
    string EndYieldPctText,
    string BeginCostText,
    string EndCostText,
    string BeginAssetText,
    string EndAssetText,
    string PeriodProfitText,
    string PeriodReturnPctText,
    string AssetReturnPctText,
    string PeriodInvestText,
    string MarketReturnPctText,
    string NavChangePctText,
    AccountOverviewValueTone Tone,
    bool IsClearedAtEnd = false,
    bool IsFullRedeem = false,
    bool IsSummaryRow = false,
    AccountReportFundIntervalMetrics Metrics = null,
    string MoneyAnnualizedPctText = null,
    decimal EndAutoCarryDelta = 0m);
