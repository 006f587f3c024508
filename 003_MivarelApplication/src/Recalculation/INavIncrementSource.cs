using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavIncrementSource
{
    Task<NavIncrementBatch> GetIncrementAsync(NavIncrementQuery query, CancellationToken cancellationToken);
}

public interface INavIncrementSyncOrchestrator
{
    /// <summary>
    /// Returns the count of records synced in this run.
    /// </summary>
    Task<int> SyncOnceAsync(DateOnly latestTradeDate, CancellationToken cancellationToken);
}
