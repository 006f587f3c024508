/*
 * Per-user sync base data: a stored copy of each account, and a set of tombstone content keys.
 * Both are scoped by user key and account id.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountSyncBaseStore
{
    /// <summary>
    /// The result is nullable, so callers must handle an account that has no stored base.
    /// </summary>
    Task<LegacyAccountFileAccount?> TryLoadBaseAccountAsync(string userKey, uint accountId, CancellationToken cancellationToken);

    Task SaveBaseAccountAsync(string userKey, LegacyAccountFileAccount account, CancellationToken cancellationToken);

    Task<IReadOnlySet<string>> LoadTombstonesAsync(string userKey, uint accountId, CancellationToken cancellationToken);

    /// <summary>
    /// Takes the whole key collection for one account in a single call.
    /// </summary>
    Task SaveTombstonesAsync(string userKey, uint accountId, IEnumerable<string> contentKeys, CancellationToken cancellationToken);
}
