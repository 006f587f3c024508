/*
 * Loads and saves one AccountPreferences object. No key is passed, so each store holds a single
 * set.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountPreferencesStore
{
    Task<AccountPreferences> LoadAsync(CancellationToken cancellationToken);

    Task SaveAsync(AccountPreferences preferences, CancellationToken cancellationToken);
}
