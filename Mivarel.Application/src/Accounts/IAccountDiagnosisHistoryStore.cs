/*
 * Keyed persistence for account diagnosis history. SaveAsync and LoadAsync take the same
 * caller-chosen string key.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountDiagnosisHistoryStore
{
    Task<AccountDiagnosisHistory> LoadAsync(string key, CancellationToken ct);

    Task SaveAsync(string key, AccountDiagnosisHistory history, CancellationToken ct);
}
