/*
 * Immutable record pairing a default account id with a read-only list of accounts.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyAccountFileData(
    int DefaultAccountId,
    IReadOnlyList<LegacyAccountFileAccount> Accounts);
