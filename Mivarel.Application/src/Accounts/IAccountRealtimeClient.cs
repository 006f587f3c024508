/*
 * Two ways to receive account realtime events: a push stream from SubscribeAsync, or
 * cursor-addressed pages from PollAsync.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountRealtimeClient
{
    IAsyncEnumerable<AccountRealtimeEvent> SubscribeAsync(
        string accessToken,
        CancellationToken cancellationToken);

    /// <summary>
    /// The signature allows a null cursor.
    /// </summary>
    Task<IReadOnlyList<AccountRealtimeEvent>> PollAsync(
        string accessToken,
        string? cursor,
        int pageSize,
        CancellationToken cancellationToken);
}
