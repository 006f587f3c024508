/*
 * Fetches the rail snapshot for one fund code; no access token is passed.
 */
namespace Mivarel.Application.Funds;

public interface IFundDetailRailApiClient
{
    Task<FundDetailRailSnapshot> GetRailAsync(string fundCode, CancellationToken cancellationToken);
}
