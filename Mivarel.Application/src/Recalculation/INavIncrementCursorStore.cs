/*
 * Declares storage of the increment cursor, which can be null when read before any save.
 */
namespace Mivarel.Application.Recalculation;

public interface INavIncrementCursorStore
{
    Task<string?> GetCursorAsync(CancellationToken cancellationToken);

    Task SaveCursorAsync(string cursor, CancellationToken cancellationToken);
}
