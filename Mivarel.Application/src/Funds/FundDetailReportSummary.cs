/*
 * Pairs optional report date and summary text with line items.
 */
namespace Mivarel.Application.Funds;

using System;
using System.Collections.Generic;


public sealed record FundDetailReportSummary(
    string? ReportDate,
    string? SummaryText)
{
    /// <summary>
    /// Empty, not null, when unset.
    /// </summary>
    public IReadOnlyList<FundDetailLineItem> Lines { get; init; } = Array.Empty<FundDetailLineItem>();
}
