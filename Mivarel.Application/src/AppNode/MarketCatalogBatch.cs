/*
 * Immutable catalog batch pairing a source label with group names and items.
 */
namespace Mivarel.Application.AppNode;

public sealed record MarketCatalogBatch(
    string Source,
    IReadOnlyList<string> Groups,
    IReadOnlyList<MarketCatalogItem> Items);
