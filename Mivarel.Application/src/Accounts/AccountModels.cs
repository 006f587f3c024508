/*
 * Immutable records carrying an account report's headline statistics and its timeline events;
 * dates stay strings and TraceId, FundCode, FundName default to empty.
 */
namespace Mivarel.Application.Accounts;

public sealed record AccountReportSummary(
    string StartDate,
    string EndDate,
    decimal TotalProfit,
    decimal WinRate,
    decimal MaxDrawdown,
    int TradeCount,
    string UpdatedAt,
    string TraceId = "");

public sealed record AccountReportTimelineItem(
    string EventId,
    string EventType,
    string Title,
    string Description,
    decimal Amount,
    string OccurredAt,
    string FundCode = "",
    string FundName = "");
