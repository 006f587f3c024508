/*
 * Reads and writes an account's health preferences remotely. Each call is addressed by an access
 * token and an unsigned account id.
 */
namespace Mivarel.Application.Accounts;

public interface IAccountHealthPrefClient
{
    Task<AccountHealthPref> GetPrefAsync(string accessToken, uint accountId, CancellationToken cancellationToken);
    /// <summary>
    /// Returns the resulting preference, so callers can use it without a follow-up GetPrefAsync.
    /// </summary>
    Task<AccountHealthPref> SetPrefAsync(string accessToken, uint accountId, ClientRiskTolerance risk,
        bool needInstantLiquidity, string source, string remark, CancellationToken cancellationToken);
}
