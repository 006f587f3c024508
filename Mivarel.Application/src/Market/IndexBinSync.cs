/*
 * Immutable records for an index-bin sync: a pointer describing the latest published package, a
 * manifest of per-file checksums, sizes, date ranges and bar counts keyed by string, and an
 * outcome whose factories fix which fields each case fills.
 */
using System.Buffers.Binary;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using Mivarel.Domain;

namespace Mivarel.Application.Market;

public sealed record IndexBinLatestPointer(
    int SchemaVersion,
    string DatasetName,
    string PackageFormat,
    string PackageKind,
    string FromVersion,
    string ToVersion,
    string ActiveVersion,
    string RelativePath,
    string BaseUrl,
    string PackageUrl,
    long? PublishedAt,
    string? RelativeZipPath = null,
    string? PackageZipUrl = null);

public sealed record IndexBinSyncResult(
    bool Succeeded,
    bool AlreadyUpToDate,
    string? ActiveVersion,
    string? PackageKind,
    string? ErrorMessage,
    int InstalledFileCount = 0)
{
    /// <summary>
    /// Nothing was installed here, so PackageKind stays null and InstalledFileCount keeps its
    /// default of 0.
    /// </summary>
    public static IndexBinSyncResult UpToDate(string activeVersion) =>
        new(true, true, activeVersion, null, null);

    public static IndexBinSyncResult Installed(string activeVersion, string packageKind, int fileCount) =>
        new(true, false, activeVersion, packageKind, null, fileCount);

    /// <summary>
    /// Both flags are false and version and kind stay null, so only ErrorMessage carries
    /// information.
    /// </summary>
    public static IndexBinSyncResult Failed(string errorMessage) =>
        new(false, false, null, null, errorMessage);
}

public sealed record IndexBinManifest(
    string ActiveVersion,
    IReadOnlyDictionary<string, IndexBinManifestFile> Files);

/// <summary>
/// The records-prefix size and hash default to null, so entries that lack them still construct.
/// </summary>
public sealed record IndexBinManifestFile(
    long Bytes,
    string Sha256,
    int FirstDate,
    int LastDate,
    int Bars,
    long? RecordsPrefixBytes = null,
    string? RecordsPrefixSha256 = null);
