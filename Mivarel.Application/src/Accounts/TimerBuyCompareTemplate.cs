namespace Mivarel.Application.Accounts;

/// <summary>
/// 定投对比模板：起止日（YYYYMMDD，扣款日严格早于结束日）、频率与扣款日、费率、每期金额、分红方式、赎回费率与份额。
/// Monthly plans take PeriodDay 1..31, weekly plans 1..5 (Monday to Friday).
/// </summary>
public sealed record TimerBuyCompareTemplate(
    int BeginDateYyyymmdd,
    int EndDateYyyymmdd,
    short PeriodCount,
    TimerBuyPeriodType PeriodType,
    int PeriodDay,
    TimerBuyFeeFrontBack FeeFrontBack,
    TimerBuyFeeRateMode FeeRateMode,
    decimal BuyFeeRate,
    decimal BuyMoney,
    TimerBuyDividendWay DividendWay,
    int? CycleWhen50RelativeMinute,
    decimal RedFeeRate,
    decimal? RedeemShare);
