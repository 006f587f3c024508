namespace Mivarel.Application.Funds;

/// <summary>
/// The manager's rating over the tenure on this fund; every figure may be missing.
/// </summary>
public sealed record FundManagerTenureRatingSnapshot(
    int? Star,
    double? Cagr,
    double? MaxDrawdown,
    double? Sharpe,
    double? Composite,
    double? PeerPct,
    string? RadarComment,
    string? RatingDate);
