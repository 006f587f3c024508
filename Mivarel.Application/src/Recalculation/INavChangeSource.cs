/*
 * Declares fetching a batch of NAV changes that starts from an optional cursor.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavChangeSource
{
    Task<NavChangeBatch> GetChangesAsync(string? cursor, CancellationToken cancellationToken);
}
