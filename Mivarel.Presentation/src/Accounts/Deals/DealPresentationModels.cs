namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>更新份额页的表单草稿。</summary>
public sealed record DealShareAdjustDraft(
    string FundCode,
    bool FundCodeOk,
    bool IsHbShareUpdate,
    double Share,
    double NetNav,
    bool NetNavOk,
    double CurrentHoldShare = 0,
    bool SplitEventFound = false,
    bool SplitNavOk = false,
    double SplitProp = 0,
    bool? FundIsMoney = null);

/// <summary>定时定投页表单草稿。</summary>
public sealed record DealTimerBuyDraft(
    string FundCode,
    bool FundCodeOk,
    double Amount,
    int PeriodDay);

/// <summary>充值/提现页表单草稿。</summary>
public sealed record DealCashDraft(
    bool IsWithdraw,
    double Amount);

/// <summary>转托管页表单草稿。</summary>
public sealed record DealConvertDraft(
    string OutFundCode,
    bool OutFundCodeOk,
    string InFundCode,
    bool InFundCodeOk,
    double OutShare,
    double OutNav,
    bool OutNavOk,
    double OutAmount,
    double InShare,
    double InNav,
    bool InNavOk,
    double InAmount,
    double CurrentHoldShare = 0,
    double OutFeeRatePercent = 0.5,
    double InFeeRatePercent = 0);
