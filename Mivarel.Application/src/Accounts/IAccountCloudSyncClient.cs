/*
 * Cloud sync for account data: list the server versions, download one account by id, or upload an
 * account serialized as JSON.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mivarel.Application.Accounts;

public interface IAccountCloudSyncClient
{
    Task<IReadOnlyList<AccountCloudVersionEntry>> GetVersionsAsync(string accessToken, CancellationToken cancellationToken);

    Task<AccountCloudDownloadResult> DownloadAsync(string accessToken, uint accountId, CancellationToken cancellationToken);

    /// <summary>
    /// expectedServerVersion is optional and defaults to null, so it has to come after the
    /// cancellation token.
    /// </summary>
    Task<AccountCloudUploadResult> UploadAsync(
        string accessToken,
        uint accountId,
        string accountJson,
        CancellationToken cancellationToken,
        uint? expectedServerVersion = null);
}
