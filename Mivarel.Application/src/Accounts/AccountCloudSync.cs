/*
 * Defines the data passed around during account cloud sync: conflicts between a local and a remote
 * copy of a deal, the output of a deal merge, download and upload payloads tagged with server
 * version numbers, and an overall result with per-category counters. A version-conflict exception
 * carries the server's current version and, optionally, its account JSON.
 */
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text.Json;
using Mivarel.Domain;

namespace Mivarel.Application.Accounts;

public sealed record AccountDealSyncConflict(
    string ConflictId,
    uint AccountId,
    string AccountName,
    string ContentKey,
    LegacyAccountDealRecord LocalDeal,
    LegacyAccountDealRecord RemoteDeal,
    string Summary);

public sealed record AccountCloudSyncResult(
    bool Ok,
    string Message,
    int Downloaded,
    int Uploaded,
    int Merged,
    int Skipped,
    int ConflictsResolved,
    string? Detail = null)
{
    /// <summary>
    /// Fail sets every counter to zero and leaves Detail null, so callers can read the counts
    /// without first checking Ok.
    /// </summary>
    public static AccountCloudSyncResult Fail(string message)
        => new(false, message, 0, 0, 0, 0, 0);

    public static AccountCloudSyncResult Success(
        string message,
        int downloaded,
        int uploaded,
        int merged,
        int skipped,
        int conflictsResolved,
        string? detail = null)
        => new(true, message, downloaded, uploaded, merged, skipped, conflictsResolved, detail);
}

public sealed record LegacyAccountDealMergeResult(
    IReadOnlyList<LegacyAccountDealRecord> MergedDeals,
    IReadOnlyList<AccountDealSyncConflict> Conflicts);

public sealed record AccountCloudDownloadResult(
    uint AccountId,
    uint ServerVersion,
    string JsonText,
    string Fingerprint);

public sealed record AccountCloudUploadResult(
    uint AccountId,
    uint ReturnedServerVersion);

public sealed class AccountCloudVersionConflictException : Exception
{
    /// <summary>
    /// currentAccountJson is optional, so CurrentAccountJson may be null when no server copy of the
    /// account is supplied.
    /// </summary>
    public AccountCloudVersionConflictException(uint accountId, uint currentServerVersion, string message, string? currentAccountJson = null)
        : base(message)
    {
        AccountId = accountId;
        CurrentServerVersion = currentServerVersion;
        CurrentAccountJson = currentAccountJson;
    }

    public uint AccountId { get; }
    public uint CurrentServerVersion { get; }
    public string? CurrentAccountJson { get; }
}
