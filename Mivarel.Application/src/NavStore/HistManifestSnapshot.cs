/*
 * Read-only view of a history manifest: active version plus fund entries by key, without schema or
 * timestamp.
 */
namespace Mivarel.Application.NavStore;

public sealed record HistManifestSnapshot(
    string ActiveVersion,
    IReadOnlyDictionary<string, HistManifestFundEntry> Funds);
