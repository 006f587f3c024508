namespace Mivarel.Application.Funds;

/// <summary>
/// 基金公司详情（<c>fcom_info</c> 公司四件套）。Each part is nullable, so a company shows with
/// whatever parts the response holds.
/// </summary>
public sealed record FundCompanyProfileSnapshot(
    string? OrgName,
    string? ShortName,
    string? EstablishDate,
    int? EmployeeCount,
    FundCompanyQualityProfileSnapshot? QualityProfile,
    IReadOnlyList<FundCompanyRelatedFundRow>? RelatedFunds,
    IReadOnlyList<FundCompanyRelatedManagerRow>? RelatedManagers,
    IReadOnlyList<FundCompanyMajorEventRow>? MajorEvents);
