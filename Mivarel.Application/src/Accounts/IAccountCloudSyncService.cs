/*
 * Account sync with the cloud: a full sync that needs username and password, and a bootstrap of
 * local data that needs only the username.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountCloudSyncService
{
    /// <summary>
    /// Conflicting deals go to resolveConflictsAsync, which returns a choice for each one, keyed by
    /// string.
    /// </summary>
    Task<AccountCloudSyncResult> SyncAllAsync(
        string accessToken,
        string username,
        string password,
        Func<IReadOnlyList<AccountDealSyncConflict>, CancellationToken, Task<IReadOnlyDictionary<string, AccountDealConflictChoice>>> resolveConflictsAsync,
        CancellationToken cancellationToken);

    Task<AccountCloudSyncResult> TryBootstrapLocalFromCloudAsync(
        string accessToken,
        string username,
        CancellationToken cancellationToken);
}
