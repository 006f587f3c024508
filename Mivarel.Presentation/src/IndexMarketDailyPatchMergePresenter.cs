/*
 * Merges a daily patch into the board's daily bars, keyed case-insensitively by code and trade
 * date, with patch bars replacing existing ones. The result is sorted by code, then by trade date.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>日 K patch 合并：按 code+trade_date 合并（后写覆盖）。</summary>
public static class IndexMarketDailyPatchMergePresenter
{
    public static MarketDailyBatch Merge(
        MarketDailyBatch? boardDaily,
        MarketDailyBatch patchBatch)
    {
        var byKey = new Dictionary<string, MarketDailyBar>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in boardDaily?.Items ?? Array.Empty<MarketDailyBar>())
        {
            // A later duplicate within the same batch also overwrites an earlier one.
            byKey[$"{item.Code}|{item.TradeDate}"] = item;
        }

        foreach (var item in patchBatch.Items)
        {
            byKey[$"{item.Code}|{item.TradeDate}"] = item;
        }

        var items = byKey.Values
            .OrderBy(item => item.Code, StringComparer.OrdinalIgnoreCase)
            .ThenBy(item => item.TradeDate, StringComparer.Ordinal)
            .ToArray();

        // Version fields come only from the board batch, so with no board both are 0 whatever the
        // patch holds.
        return new MarketDailyBatch(
            boardDaily?.SinceVersion ?? 0,
            boardDaily?.NextVersion ?? 0,
            items);
    }
}
