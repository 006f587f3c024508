/*
 * Picks which report's summary text or summary lines to show for a chosen report date, falling
 * back step by step when data is missing. Both methods use the same order. First comes the report
 * matching the selected date, or the first report when no date is selected. Then comes the first
 * report that has content, then the fallback summary, and finally the empty text.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailReportSelectionPresenter
{
    public static string ResolveSummary(
        IReadOnlyList<FundDetailReportSummary> reports,
        string? selectedReportDate,
        string? fallbackSummary,
        string emptySummary)
    {
        if (reports.Count == 0)
        {
            return string.IsNullOrWhiteSpace(fallbackSummary) ? emptySummary : fallbackSummary!;
        }

        // Dates match by exact ordinal string comparison, and a selected date that matches no
        // report falls through to the first report with content.
        var reportDate = string.IsNullOrWhiteSpace(selectedReportDate)
            ? reports[0].ReportDate
            : selectedReportDate!;
        var selected = reports.FirstOrDefault(r => string.Equals(r.ReportDate, reportDate, StringComparison.Ordinal));
        if (selected is not null && !string.IsNullOrWhiteSpace(selected.SummaryText))
        {
            return selected.SummaryText!;
        }

        var firstNonEmpty = reports.FirstOrDefault(r => !string.IsNullOrWhiteSpace(r.SummaryText));
        // Even when reports exist, the fallback still applies if none of them has summary text.
        return firstNonEmpty?.SummaryText
               ?? (string.IsNullOrWhiteSpace(fallbackSummary) ? emptySummary : fallbackSummary!);
    }

    public static IReadOnlyList<FundDetailLineItem> ResolveLines(
        IReadOnlyList<FundDetailReportSummary> reports,
        string? selectedReportDate,
        string? fallbackSummary,
        string emptySummary)
    {
        if (reports.Count == 0)
        {
            // With no reports, splitting the fallback or empty text into lines is delegated to
            // FundDetailSummaryLinePresenter.
            return FundDetailSummaryLinePresenter.SplitSummaryLines(fallbackSummary, emptySummary);
        }

        var reportDate = string.IsNullOrWhiteSpace(selectedReportDate)
            ? reports[0].ReportDate
            : selectedReportDate!;
        var selected = reports.FirstOrDefault(r => string.Equals(r.ReportDate, reportDate, StringComparison.Ordinal));
        if (selected is not null && selected.Lines.Count > 0)
        {
            return selected.Lines;
        }

        var firstNonEmpty = reports.FirstOrDefault(r => r.Lines.Count > 0);
        // As with the summary, having reports that all lack lines still ends in the split fallback
        // text.
        return firstNonEmpty?.Lines ?? FundDetailSummaryLinePresenter.SplitSummaryLines(fallbackSummary, emptySummary);
    }
}
