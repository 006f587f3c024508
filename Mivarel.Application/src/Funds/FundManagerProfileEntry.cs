namespace Mivarel.Application.Funds;

/// <summary>
/// One manager of the fund, with the tenure on this fund and its rating when known.
/// </summary>
public sealed record FundManagerProfileEntry(
    int? MgrUid,
    string? Name,
    string? Gender,
    string? Education,
    string? Biography,
    string? AvatarUrl,
    string? TenureStart,
    string? TenureEnd,
    string? TenureStatus,
    FundManagerTenureRatingSnapshot? TenureRating);
