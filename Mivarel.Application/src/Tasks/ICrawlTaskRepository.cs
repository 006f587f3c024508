/*
 * Declares a crawl task queue that uses leases. Tasks are enqueued with a priority and a retry
 * limit, acquired by a worker id, then marked succeeded or failed. Running tasks past the lease
 * timeout can be requeued, and finished tasks older than a retention span can be cleaned up. Every
 * time-dependent call takes the current time from the caller rather than reading a clock.
 */
using Mivarel.Domain.Tasks;

namespace Mivarel.Application.Tasks;

public interface ICrawlTaskRepository
{
    Task<long> EnqueueAsync(string source, long bkid, string? qishu, int priority, int maxRetry, DateTimeOffset now, CancellationToken cancellationToken);
    Task<CrawlTask?> TryAcquireNextPendingTaskAsync(string workerId, DateTimeOffset now, CancellationToken cancellationToken);
    Task MarkSucceededAsync(long taskId, DateTimeOffset now, CancellationToken cancellationToken);
    Task MarkFailedAsync(long taskId, string errorCode, string errorMessage, DateTimeOffset now, CancellationToken cancellationToken);
    Task<int> RequeueTimedOutRunningTasksAsync(DateTimeOffset now, TimeSpan leaseTimeout, CancellationToken cancellationToken);
    Task<CrawlTaskStatusSummary> GetStatusSummaryAsync(DateTimeOffset now, TimeSpan leaseTimeout, CancellationToken cancellationToken);
    Task<int> CleanupFinishedTasksAsync(DateTimeOffset now, TimeSpan retention, CancellationToken cancellationToken);
    Task<IReadOnlyList<CrawlTask>> ListAsync(CancellationToken cancellationToken);
}
