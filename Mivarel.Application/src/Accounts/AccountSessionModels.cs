namespace Mivarel.Application.Accounts;

/// <summary>
/// 当前登录态快照。
/// </summary>
public sealed record AccountSessionState(
    bool IsLoggedIn,
    string AccessToken,
    string UserName,
    string UserId,
    string LoginId,
    string AuthCode,
    string SpecialAuth,
    string ConnectionText,
    bool IsPaid = false,
    string MemberStart = "",
    string MemberEnd = "",
    PaidFeatureAccess? FeatureAccess = null);

/// <summary>
/// 账户快照展示模型。
/// </summary>
public sealed record AccountSnapshot(
    string SnapshotVersion,
    decimal TotalAsset,
    decimal AvailableCash,
    decimal TotalProfit,
    string UpdatedAt,
    string TraceId);

/// <summary>
/// 交易记录展示模型。
/// </summary>
public sealed record AccountTransactionItem(
    string TransactionId,
    string BizType,
    string FundCode,
    string FundName,
    decimal Amount,
    decimal Quantity,
    string OccurredAt,
    string Status,
    decimal? UnitNav = null,
    decimal? DealFee = null,
    decimal? CashBalanceAfter = null,
    string? Remark = null,
    decimal? TotalShareAfter = null,
    int InputType = 0);
