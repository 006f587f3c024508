/*
 * Fetches a listed-funds snapshot; the result is nullable, so callers must handle null.
 */
namespace Mivarel.Application.Funds;

public interface IListedFundsClient
{
    Task<ListedFundsSnapshot?> FetchAsync(CancellationToken cancellationToken);
}
