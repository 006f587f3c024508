/*
 * Fetches one fund's detail snapshot by code; no access token is passed.
 */
using System.Text.Json.Serialization;

namespace Mivarel.Application.Funds;

public interface IFundDetailApiClient
{
    Task<FundDetailSnapshot> GetFundDetailAsync(string fundCode, CancellationToken cancellationToken);
}
