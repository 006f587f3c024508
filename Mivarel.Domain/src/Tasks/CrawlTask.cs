/*
 * Immutable snapshot of one crawl task's scheduling, retry counters, lock holder and last error.
 */
namespace Mivarel.Domain.Tasks;

/// <summary>
/// Lock and error fields are nullable, so a task with no lock holder or error can leave them null.
/// </summary>
public sealed record CrawlTask(
    long Id,
    string Source,
    long BkId,
    string Qishu,
    string Status,
    int Priority,
    int RetryCount,
    int MaxRetry,
    DateTimeOffset NextRunTime,
    string? LockedBy,
    DateTimeOffset? LockedAt,
    string? ErrorCode,
    string? ErrorMessage,
    DateTimeOffset CreatedTime,
    DateTimeOffset UpdatedTime);
