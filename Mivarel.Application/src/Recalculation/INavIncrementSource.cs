/*
 * Declares an asynchronous, cancellable source that returns an increment batch for a query.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavIncrementSource
{
    Task<NavIncrementBatch> GetIncrementAsync(NavIncrementQuery query, CancellationToken cancellationToken);
}
