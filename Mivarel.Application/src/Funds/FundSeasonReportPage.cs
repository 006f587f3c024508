using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// Application 层的分页输出模型。
/// </summary>
public sealed record FundSeasonReportPage(FundSeasonReportKind Kind, string ReportDate, int Total, int Limit, int Offset, IReadOnlyList<FundSeasonAssetRow> AssetRows, IReadOnlyList<FundSeasonIndustryRow> IndustryRows, IReadOnlyList<FundSeasonCrossHoldingRow> CrossHoldingRows, string? Sort = null, string? Order = null);
