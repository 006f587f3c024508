namespace Mivarel.Application.Funds;

/// <summary>历年评级序列行（计数字段可能为空）。</summary>
public sealed record FundRatingYearHistoryRow(
    int CalYear,
    int? Star,
    double? Composite,
    double? PeerPct,
    int? PeerCount,
    string StylePrimaryLabel,
    string StyleSecondaryLabel,
    string DataStatus,
    string RatingReportDate);
