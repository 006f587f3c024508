/*
 * Immutable records for a fund rating list: one row per fund, a paged result, an unpaged snapshot
 * stamped with its load time, and the list query, with the last three defaulting Universe to "F".
 */
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// 基金评级榜（只读 DTO：解析后的分页结果）。
/// </summary>
public sealed record FundRatingRow(
    string FundCode,
    string FundName,
    int? Star,
    string? PeerRankText,
    double? Cagr,
    double? MaxDrawdown,
    double? Sharpe,
    string? CompanyName,
    string? StrategyTypeName,
    int? StrategyTypeId,
    bool IsPassive,
    string? TrackingGrade,
    string? PrimaryFundCode);

/// <summary>
/// Total, TotalPages, PageIndex and PageSize are stored as given, not derived from Rows.
/// </summary>
public sealed record FundRatingListPage(
    string RatingDate,
    string MethodVersion,
    IReadOnlyList<FundRatingRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages,
    string Universe = "F");

/// <summary>
/// Holds rows without paging fields, plus LoadedAt for when they were loaded.
/// </summary>
public sealed record FundRatingListSnapshot(
    string RatingDate,
    string MethodVersion,
    IReadOnlyList<FundRatingRow> Rows,
    System.DateTimeOffset LoadedAt,
    string Universe = "F");

/// <summary>
/// Defaults request page 1 of 500 rows, strategy "all", sorted by "star".
/// </summary>
public sealed record FundRatingListQuery(
    string Universe = "F",
    string StrategyType = "all",
    string Sort = "star",
    int Page = 1,
    int PageSize = 500);
