/*
 * Declares the recalculation task queue. Tasks are upserted and acquired one pending task at a
 * time. Each is then marked completed with a progress date or marked failed with an error, keyed
 * by fund code and target revision.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface IRecalcTaskRepository
{
    Task UpsertTasksAsync(IEnumerable<NavRecalcTask> tasks, CancellationToken cancellationToken);

    Task<NavRecalcTask?> TryAcquireNextPendingTaskAsync(CancellationToken cancellationToken);

    Task MarkCompletedAsync(string fundCode, int targetRevision, DateOnly progressDate, CancellationToken cancellationToken);

    Task MarkFailedAsync(string fundCode, int targetRevision, string error, CancellationToken cancellationToken);
}
