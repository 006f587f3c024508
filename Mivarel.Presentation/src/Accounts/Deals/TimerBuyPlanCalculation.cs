/*
 * Immutable records holding timer buy plan settings and dividend events.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation.Accounts.Deals;

public sealed record TimerBuyPlan(
    string FundCode,
    string FundName,
    int BeginYyyymmdd,
    int EndYyyymmdd,
    TimerBuyPeriodType PeriodType,
    int PeriodCount,
    int PeriodDay,
    double AmountPerPeriod,
    DealChargeTiming ChargeTiming,
    DealFeeRateMode FeeRateMode,
    double FeeRate,
    DealDividendMode DividendMode,
    bool IncludeRedeem,
    int RedeemYyyymmdd,
    double RedeemFeeRatePercent);

/// <summary>
/// ReinvestYmd is nullable, so an event may carry no reinvest date; DivPerUnit is decimal, unlike
/// the plan's double amounts.
/// </summary>
public sealed record TimerBuyDividendEvent(
    int ExYmd,
    int? ReinvestYmd,
    decimal DivPerUnit);
