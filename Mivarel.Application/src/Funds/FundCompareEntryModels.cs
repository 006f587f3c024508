/*
 * Immutable records that carry fund comparison data: a fund profile, a per-fund entry grouping
 * optional sections, holding overlap sets, industry-to-market links and titled verdict point
 * lists.
 */
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

public sealed record FundCompareProfile(
    string FundCode,
    string FundName,
    string ShortName,
    string FundType,
    string? EstablishDate,
    string? Company,
    int? CompanyUid,
    string? CompanyHref
);

/// <summary>
/// Every section except FundCode is nullable, so consumers must handle a fund for which any part is
/// absent.
/// </summary>
public sealed record FundCompareFundEntry(
    string FundCode,
    FundCompareProfile? Profile,
    FundComparePerf? Perf,
    FundCompareSiteRating? SiteRating,
    IReadOnlyList<FundCompareManager>? Managers,
    FundCompareAllocation? Allocation,
    IReadOnlyList<FundCompareIndustry>? Industries,
    IReadOnlyList<FundCompareTopHold>? TopHolds
);

/// <summary>
/// Neither member is nullable: Intersection is one flat list, while Only maps each string key to
/// its own list.
/// </summary>
public sealed record FundCompareHoldOverlap(
    IReadOnlyList<string> Intersection,
    IReadOnlyDictionary<string, IReadOnlyList<string>> Only
);

/// <summary>
/// Industry, sector and both weights are each nullable, so a link can carry only a fund code and
/// name.
/// </summary>
public sealed record FundCompareIndustryMarketLink(
    string FundCode,
    string FundName,
    string? Industry,
    double? IndustryWeight,
    string? Sector,
    double? SectorPct
);

public sealed record FundCompareVerdictSection(
    string Key,
    string Title,
    IReadOnlyList<string> Points
);
