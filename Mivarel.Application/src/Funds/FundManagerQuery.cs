/*
 * Immutable records holding one fund manager's profile snapshot: profile fields plus two per-fund
 * lists, one for funds currently held and one for tenure history.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// Only code, name and type are required; unset metrics stay null rather than zero, so missing data
/// remains distinguishable.
/// </summary>
public sealed record FundManagerActiveFundRow(
    string FundCode,
    string FundName,
    string FundType,
    bool IsActiveEquity = false,
    double? Hbl = null,
    double? PeerPctHbl = null,
    int? TenureStar = null,
    int? TenureDays = null,
    IReadOnlyList<string>? FundTypeTags = null);

/// <summary>
/// Tenure dates and status stay plain strings, so nothing is parsed here; FundType defaults to
/// "---" when omitted.
/// </summary>
public sealed record FundManagerTenureRow(
    string FundCode,
    string FundName,
    string TenureStart,
    string TenureEnd,
    string TenureStatus,
    bool IsActiveEquity = false,
    double? Hbl = null,
    double? PeerPctHbl = null,
    int? TenureStar = null,
    int? TenureDays = null,
    IReadOnlyList<string>? FundTypeTags = null,
    string FundType = "---");

public sealed record FundManagerUidProfileSnapshot(
    int MgrUid,
    string ManagerName,
    string Gender,
    string Education,
    string Biography,
    string AvatarUrl,
    string CompanyHint,
    string FirstTenureDate,
    int? DisplayStar,
    string RatingDate,
    IReadOnlyList<FundManagerActiveFundRow> ActiveFunds,
    IReadOnlyList<FundManagerTenureRow> Tenures);
