/*
 * Immutable records holding a fund comparison's verdict cards, disclaimer and per-fund profile
 * rows for display.
 */
namespace Mivarel.Presentation;

/// <summary>Vođenje kroz poređenje + zaključak.</summary>
public sealed record FundCompareVerdictVm(
    IReadOnlyList<FundCompareVerdictCardVm> Sections,
    string Disclaimer);

public sealed record FundCompareVerdictCardVm(string Title, IReadOnlyList<string> Points);

/// <summary>
/// CompanyUid and CompanyHref are nullable, so a row may have no company identifier or link.
/// </summary>
public sealed record FundCompareProfileRowVm(
    string FundCode,
    string FundName,
    string FundType,
    string EstablishDate,
    string Company,
    int? CompanyUid,
    string? CompanyHref,
    IReadOnlyList<FundCompareManagerLinkVm> Managers);
