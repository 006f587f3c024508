/*
 * Fetches the supplement snapshot for one fund code; no access token is passed.
 */
namespace Mivarel.Application.Funds;

public interface IFundDetailSupplementApiClient
{
    Task<FundDetailSupplementSnapshot> GetSupplementAsync(string fundCode, CancellationToken cancellationToken);
}
