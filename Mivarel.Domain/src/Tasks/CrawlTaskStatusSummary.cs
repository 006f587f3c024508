/*
 * Immutable counts of crawl tasks by status, with separate ready and timed-out counts.
 */
namespace Mivarel.Domain.Tasks;

public sealed record CrawlTaskStatusSummary(
    int PendingTotal,
    int PendingReady,
    int RunningTotal,
    int RunningTimedOut,
    int SuccessTotal,
    int FailedTotal);
