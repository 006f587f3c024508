/*
 * Manifest for an active version, mapping string keys to each file's expected byte size and
 * SHA-256 text.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavBinManifest(
    string ActiveVersion,
    IReadOnlyDictionary<string, NavBinManifestFile> Files);

public sealed record NavBinManifestFile(long Bytes, string Sha256);
