/*
 * Immutable bundle of market-strip and sector lists plus time and status fields; dates stay
 * unparsed strings.
 */
namespace Mivarel.Application.Funds;

public sealed record FundCompareMarketContext(
    string Timezone,
    string TradeDate,
    string GeneratedAt,
    bool FromCache,
    IReadOnlyList<FundCompareMarketStripItem> MarketStrip,
    IReadOnlyList<FundCompareSectorItem> Sectors,
    bool SectorsOk,
    string SectorsAsOf,
    bool Complete);
