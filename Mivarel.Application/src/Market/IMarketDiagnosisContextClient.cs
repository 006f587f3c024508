/*
 * Declares a client that fetches market EMA conclusions and recent policy news, each call
 * authorized by an access token the caller supplies.
 */
namespace Mivarel.Application.Market;

public interface IMarketDiagnosisContextClient
{
    Task<MarketEmaConclusionSnapshot> FetchEmaConclusionAsync(string accessToken, CancellationToken cancellationToken, string? tradeDate = null);

    Task<PolicyNewsSnapshot> FetchPolicyNewsAsync(string accessToken, CancellationToken cancellationToken, int days = 7);
}
