/*
 * Searches fund codes by keyword and returns a list of hits.
 */
namespace Mivarel.Application.Funds;

public interface IFundCodeSearchClient
{
    Task<IReadOnlyList<FundCodeSearchHit>> SearchAsync(string keyword, CancellationToken cancellationToken);
}
