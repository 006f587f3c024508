/*
 * Fetches season report pages by query, and the list of available periods capped by limit. The
 * access token may be null.
 */
namespace Mivarel.Application.Funds;

public interface IFundSeasonReportClient
{
    Task<FundSeasonReportPage> FetchAsync(
        FundSeasonReportQuery query,
        string? accessToken,
        CancellationToken cancellationToken);

    Task<FundSeasonReportPeriods> FetchPeriodsAsync(int limit, string? accessToken, CancellationToken cancellationToken);
}
