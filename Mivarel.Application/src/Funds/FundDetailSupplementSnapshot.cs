/*
 * Holds display text for a fund's detail page: summaries of its managers, asset allocation,
 * industry allocation and holdings. Dividend and split text default to empty strings, and optional
 * lists carry manager profiles and per-report summaries.
 */
namespace Mivarel.Application.Funds;

public sealed record FundDetailSupplementSnapshot(
    string ManagerSummary,
    string AssetAllocationSummary,
    string IndustryAllocationSummary,
    string HoldingSummary,
    string DividendSummary = "",
    string SplitSummary = "")
{
    /// <summary>
    /// Each list property starts as an empty array and is init-only, so if the creator sets none,
    /// readers enumerate nothing rather than meeting null.
    /// </summary>
    public IReadOnlyList<FundManagerProfile> ManagerProfiles { get; init; } = Array.Empty<FundManagerProfile>();

    public IReadOnlyList<FundDetailReportSummary> AssetAllocationReports { get; init; } = Array.Empty<FundDetailReportSummary>();

    public IReadOnlyList<FundDetailReportSummary> IndustryAllocationReports { get; init; } = Array.Empty<FundDetailReportSummary>();

    public IReadOnlyList<FundDetailReportSummary> HoldingReports { get; init; } = Array.Empty<FundDetailReportSummary>();
}
