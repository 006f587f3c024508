/*
 * Declares persistence of adjusted fund NAV rows and of the adjustment checkpoint, both as
 * upserts.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavAdjustedRepository
{
    Task UpsertAdjustedRowsAsync(IEnumerable<FundNavAdjustedRow> rows, CancellationToken cancellationToken);

    Task UpsertCheckpointAsync(FundAdjCheckpoint checkpoint, CancellationToken cancellationToken);
}
