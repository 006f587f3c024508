/*
 * One immutable catalog entry; asset class defaults empty, sort order zero.
 */
namespace Mivarel.Application.AppNode;

public sealed record MarketCatalogItem(
    string Code,
    string Name,
    string Group,
    string StorageCode,
    bool Available,
    string AssetClass = "",
    int SortOrder = 0);
