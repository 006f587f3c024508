/*
 * Declares the contracts of the fund data package pipeline: supplying access tokens, looking up
 * dividend and split events, fetching report snapshots, importing packages, downloading segments,
 * decrypting, checking signatures, installing base and delta packages, protecting the data key and
 * routing fund codes to shards. The writable token provider extends the read-only provider, so one
 * object can take tokens from auth code and hand them to package code.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

public interface INavPackageAccessTokenProvider
{
    ValueTask<string> GetAccessTokenAsync(CancellationToken cancellationToken);
}

/// <summary>Auth 侧可写入 access token 的缓存。</summary>
public interface IWritableNavPackageAccessTokenProvider : INavPackageAccessTokenProvider
{
    /// <summary>
    /// Stores the access token that later GetAccessTokenAsync calls on the same provider read.
    /// </summary>
    void SetToken(string accessToken);

    void Clear();
}

public interface INavEventStore
{
    Task<IReadOnlyList<FundDividendEventRow>> ListDividendsAsync(string fundCode, CancellationToken cancellationToken);

    Task<IReadOnlyList<FundSplitEventRow>> ListSplitsAsync(string fundCode, CancellationToken cancellationToken);
}

public interface IFundReportSnapshot2Client
{
    /// <summary>默认 Public；Private 时带 X-Requested-Group（需已登录）。</summary>
    Task<FundReportSnapshot2Payload> GetSnapshotAsync(
        CancellationToken cancellationToken,
        FundReportSnapshot2Universe universe = FundReportSnapshot2Universe.Public);
}

/// <summary>数据包导入入口。</summary>
public interface INavPackageImportService
{
    Task<NavPackageImportResult> ImportAsync(string workRoot, CancellationToken cancellationToken);
}

public interface INavBinPreferRootEnsure
{
    Task<bool> TryEnsureReadyAsync(CancellationToken cancellationToken);
}

public interface INavDataKeyProtector
{
    /// <summary>
    /// Protect takes the plain key and returns nothing, and Unprotect takes no argument. So the
    /// protected key stays inside the implementation between the two calls.
    /// </summary>
    void Protect(byte[] plainKey);

    byte[] Unprotect();
}

public interface INavDataPackageInstaller
{
    Task<NavDataPackageInstallResult> InstallBasePackageAsync(string packageDirectory, CancellationToken cancellationToken);

    Task<NavDataPackageInstallResult> InstallDeltaPackageAsync(string packageDirectory, CancellationToken cancellationToken);
}

public interface INavPackageDecryptor
{
    void DecryptFile(string encryptedPackagePath, string outputPath, NavPackageDecryptionContext context);
}

public interface INavPackageDownloadService
{
    /// <summary>
    /// Downloads one segment under downloadRoot, reporting through the given progress sink, and
    /// returns a description of the downloaded segment.
    /// </summary>
    Task<NavPackageDownloadedSegment> DownloadSegmentAsync(
        NavPackageSegment segment,
        string downloadRoot,
        IProgress<NavPackageDownloadProgress> progress,
        CancellationToken cancellationToken);
}

public interface INavPackageSignatureVerifier
{
    /// <summary>
    /// A false result means the file did not verify against the given signature bytes.
    /// </summary>
    bool VerifyFile(string filePath, byte[] signature);
}

public interface INavShardRouter
{
    int ShardCount { get; }

    /// <summary>
    /// Maps a fund code to a shard number, and ShardCount gives the number of shards.
    /// </summary>
    int GetShard(string fundCode);
}
