/*
 * Positional records describing a listed-funds snapshot: version and generation text, fund items
 * with category and tags, and its load time.
 */
namespace Mivarel.Application.Funds;

using System;
using System.Collections.Generic;

public sealed record ListedFundsSnapshot(
    string Version,
    string GeneratedAt,
    IReadOnlyList<ListedFundItem> Items,
    DateTimeOffset LoadedAt);

public sealed record ListedFundItem(
    string Code,
    string Name,
    string Category,
    IReadOnlyList<string> Tags);
