/*
 * Port for the remote account service. Each call is asynchronous and takes an access token and a
 * cancellation token. Reads cover the account snapshot, positions, paged transactions, a report
 * summary and a timeline bounded by start and end date strings, and the favorites list. Writes
 * cover adding or removing a favorite and updating preferences; each takes an AccountWriteRequest
 * and returns an AccountWriteResult.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Mivarel.Application.Accounts;

public interface IAccountApiClient
{
    Task<AccountSnapshot> GetAccountSnapshotAsync(string accessToken, CancellationToken cancellationToken);

    Task<IReadOnlyList<AccountPositionItem>> GetAccountPositionsAsync(
        string accessToken,
        CancellationToken cancellationToken);

    /// <summary>
    /// pageNo and pageSize are passed through as given; the interface sets no range on them.
    /// </summary>
    Task<IReadOnlyList<AccountTransactionItem>> GetAccountTransactionsAsync(
        string accessToken,
        int pageNo,
        int pageSize,
        CancellationToken cancellationToken);

    Task<AccountReportSummary> GetAccountReportSummaryAsync(
        string accessToken,
        string startDate,
        string endDate,
        CancellationToken cancellationToken);

    Task<IReadOnlyList<AccountReportTimelineItem>> GetAccountReportTimelineAsync(
        string accessToken,
        string startDate,
        string endDate,
        CancellationToken cancellationToken);

    Task<AccountWriteResult> AddFavoriteAsync(
        string accessToken,
        AccountWriteRequest request,
        CancellationToken cancellationToken);

    Task<AccountWriteResult> RemoveFavoriteAsync(
        string accessToken,
        AccountWriteRequest request,
        CancellationToken cancellationToken);

    Task<IReadOnlyList<AccountFavoriteItem>> ListFavoritesAsync(
        string accessToken,
        CancellationToken cancellationToken);

    Task<AccountWriteResult> UpdatePreferencesAsync(
        string accessToken,
        AccountWriteRequest request,
        CancellationToken cancellationToken);

}
