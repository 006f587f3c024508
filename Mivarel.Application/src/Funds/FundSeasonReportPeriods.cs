using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// 可用报告期列表。
/// </summary>
public sealed record FundSeasonReportPeriods(IReadOnlyList<string> Items);
