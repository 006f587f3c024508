/*
 * Immutable records that carry list-query parameters, bootstrap row counts, selectable company
 * options and a nullable quality-profile snapshot.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// Only Segment is required; omitted arguments default to Active status, page 1 and 200 rows per
/// page.
/// </summary>
public sealed record FundCompanyListQuery(
    FundCompanyListSegment Segment,
    FundCompanyNavStatus NavStatus = FundCompanyNavStatus.Active,
    int Page = 1,
    int PageSize = 200);

/// <summary>
/// Only PublicGmRows is required; the other two counts default to zero when omitted.
/// </summary>
public sealed record FundCompanyBootstrapResult(
    int PublicGmRows,
    int QsAssetRows = 0,
    int PrivatePeRows = 0);

public sealed record FundCompanyOption(
    string Uid,
    string ShortName,
    string FullName,
    string Scope);

/// <summary>
/// Every member is nullable, so a missing metric stays null instead of reading as zero.
/// </summary>
public sealed record FundCompanyQualityProfileSnapshot(
    string? Universe,
    string? AsOfDate,
    double? CompositeStar,
    double? CompositeScore,
    string? MethodVersion,
    double? ActiveProducts,
    double? RatedFundCount,
    double? RatedMgrCount,
    double? AumYi,
    string? AumTier,
    double? ProductScore,
    double? ManagerScore,
    double? CoverageScore,
    double? LineBalanceScore,
    double? TeamStabilityScore,
    double? RiskControlScore);
