/*
 * Fetches paged announcement lists by date range, by fund code, or by a single date, each within
 * one universe. It also gives the latest anchor date for a universe.
 */
namespace Mivarel.Application.Funds;

public interface IFundAnnouncementClient
{
    /// <summary>
    /// Dates are strings; page and pageSize select the slice.
    /// </summary>
    Task<FundAnnouncementListPage> FetchRangeAsync(string startDate, string endDate, int page, int pageSize, FundAnnouncementUniverse universe, CancellationToken cancellationToken);
    Task<FundAnnouncementListPage> FetchByFundCodeAsync(string fundCode, int page, int pageSize, FundAnnouncementUniverse universe, CancellationToken cancellationToken);
    Task<FundAnnouncementListPage> FetchHistoryByDateAsync(string date, int page, int pageSize, FundAnnouncementUniverse universe, CancellationToken cancellationToken);
    /// <summary>
    /// Nullable result, so callers must handle the case of no anchor date.
    /// </summary>
    Task<string?> FetchLatestAnchorDateAsync(FundAnnouncementUniverse universe, CancellationToken cancellationToken);
}
