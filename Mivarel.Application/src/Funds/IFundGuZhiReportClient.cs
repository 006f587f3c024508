/*
 * Fetches the GuZhi report with an access token and an optional data version string.
 */
namespace Mivarel.Application.Funds;

public interface IFundGuZhiReportClient
{
    Task<FundGuZhiReportFetchResult> FetchAsync(
        string accessToken,
        string? dataVer,
        CancellationToken cancellationToken);
}
