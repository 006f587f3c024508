/*
 * Describes the newest published package for a dataset: its format, its version span, the active
 * version, where to download it and optional zip details.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavBinLatestPointer(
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
    string? PackageZipUrl = null,
    string? PackageZipSha256 = null);
