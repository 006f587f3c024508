/*
 * Immutable records for an account in a legacy account file, with its deals nested in the Deals
 * list. Only the leading members must be supplied, and every later one has a default, so a record
 * can be built from partial data.
 */
using System.Collections.Generic;

namespace Mivarel.Application.Accounts;

/// <summary>
/// Record equality compares the Deals, OtherProducts and AuditLog list references, not their
/// contents.
/// </summary>
public sealed record LegacyAccountFileAccount(
    string Name,
    int AccountId,
    int AccountOption,
    IReadOnlyList<LegacyAccountDealRecord> Deals,
    bool IsDeleted = false,
    bool IsLocal = false,
    bool IsRestored = false,
    string Remark = "",
    uint Version = 1,
    uint ServerVersion = 0,
    string ServerFingerprint = "",
    string ClientCode = "",
    ClientRiskTolerance RiskTolerance = ClientRiskTolerance.Unspecified,
    IReadOnlyList<LegacyOtherProductHolding>? OtherProducts = null,
    IReadOnlyList<string>? AuditLog = null,
    string RealName = "",
    string Phone = "",
    string Email = "",
    string HomeAddress = "",
    string PostalCode = "",
    bool NeedInstantLiquidity = false);

/// <summary>
/// NetNav and SplitProp may be null, which is distinct from zero. The other defaulted members fall
/// back to 0 or an empty string.
/// </summary>
public sealed record LegacyAccountDealRecord(
    int DealType,
    int DealId,
    string FundCode,
    int TradeDate,
    decimal Amount,
    decimal Share,
    decimal DealFee,
    decimal FeeRate,
    decimal? NetNav,
    int RelatedDealId = 0,
    long Data4 = 0,
    long Data5 = 0,
    long Data6 = 0,
    string Remark = "",
    int InputType = 0,
    decimal? SplitProp = null);
