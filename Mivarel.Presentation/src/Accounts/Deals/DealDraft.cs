/*
 * Immutable records hold the inputs for three kinds of fund deal (purchase, redemption and
 * dividend), each pairing its fund code and net value with a separate boolean flag.
 */
namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>
/// ManualShare and Remark are optional and may be left out by callers.
/// </summary>
public sealed record DealPurchaseDraft(
    string FundCode,
    bool FundCodeOk,
    bool IsSubscribe,
    bool IsMoneyFund,
    double Amount,
    double FeeRate,
    double NetNav,
    bool NetNavOk,
    DealChargeTiming ChargeTiming,
    DealFeeRateMode FeeRateMode,
    DealDividendMode DividendMode,
    double? ManualShare = null,
    string Remark = "");

/// <summary>
/// ManualAmount and Remark are optional and may be left out.
/// </summary>
public sealed record DealRedeemDraft(
    string FundCode,
    bool FundCodeOk,
    bool IsMoneyFund,
    double RedeemShare,
    double CurrentHoldShare,
    double FeeRatePercent,
    double NetNav,
    bool NetNavOk,
    double? ManualAmount = null,
    string Remark = "");

/// <summary>
/// When omitted, CurrentHoldShare defaults to zero and DividendEventFound to false.
/// </summary>
public sealed record DealDividendDraft(
    string FundCode,
    bool FundCodeOk,
    bool IsReinvest,
    double Amount,
    double ReinvestShare,
    double NetNav,
    bool NetNavOk,
    double CurrentHoldShare = 0,
    bool DividendEventFound = false);
