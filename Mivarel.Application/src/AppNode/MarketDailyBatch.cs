/*
 * Immutable list of daily bars carrying since and next version numbers.
 */
namespace Mivarel.Application.AppNode;

public sealed record MarketDailyBatch(
    long SinceVersion,
    long NextVersion,
    IReadOnlyList<MarketDailyBar> Items);
