/*
 * Builds the listed-fund quote board by walking the catalog in order, looking up each fund's quote
 * by code, and turning it into one IndexMarketQuoteRow. Change and percent are derived from the
 * last price and the previous close. BuildListEntries wraps those rows one-for-one as list
 * entries. BuildCodesCsv produces the matching comma-separated code list, in the same catalog
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 挂牌基金页行情行构建器:从全量目录 + 行情输入推导 <see cref="IndexMarketQuoteRow"/> 列表。
/// 按 catalog 顺序输出; 行情缺失 / 为 0 时涨跌与涨跌幅为 0,序号始终按目录顺序递增。
/// </summary>
public static class ListedFundQuoteBoardPresenter
{
    public static IReadOnlyList<IndexMarketQuoteRow> Build(
        IReadOnlyList<ListedFundItem> catalog,
        IReadOnlyList<IndexMarketQuoteInput> inputs,
        string selectedCode)
    {
        if (catalog is null || catalog.Count == 0)
            return Array.Empty<IndexMarketQuoteRow>();

        var list = new List<IndexMarketQuoteRow>(catalog.Count);
        // seq is incremented before each row is built, so sequence numbers start at 1. Funds
        // without a quote still get a number, so the numbers are never skipped.
        var seq = 0;
        foreach (var entry in catalog)
        {
            seq++;
            // The code match ignores case. If several inputs share a code, the first one wins. A
            // fund with no input yields zero prices and an empty trade date.
            var input = inputs.FirstOrDefault(i =>
                string.Equals(i.Code, entry.Code, StringComparison.OrdinalIgnoreCase));

            var last = input?.Last ?? 0;
            var prev = input?.PrevClose ?? 0;
            // Change and percent stay 0 unless both prices are positive. For example, last 1.05
            // and previous close 1.00 give change 0.05 and percent 0.05 / 1.00 * 100 = 5.
            var change = prev > 0 && last > 0 ? last - prev : 0;
            var changePercent = prev > 0 && last > 0 ? change / prev * 100 : 0;

            list.Add(new IndexMarketQuoteRow(
                entry.Code,
                entry.Name,
                input?.TradeDate ?? string.Empty,
                last,
                prev,
                change,
                changePercent,
                input?.Volume ?? 0,
                input?.Amount ?? 0,
                string.Equals(entry.Code, selectedCode, StringComparison.OrdinalIgnoreCase),
                input?.Open ?? 0,
                input?.High ?? 0,
                input?.Low ?? 0,
                seq));
        }

        return list;
    }

    public static IReadOnlyList<IndexMarketListEntry> BuildListEntries(
        IReadOnlyList<IndexMarketQuoteRow> quoteRows)
    {
        if (quoteRows is null || quoteRows.Count == 0)
            return Array.Empty<IndexMarketListEntry>();

        var list = new List<IndexMarketListEntry>(quoteRows.Count);
        foreach (var row in quoteRows)
            list.Add(new IndexMarketListEntry(row));
        return list;
    }

    /// <summary>用于 secids 请求的逗号列表(保留 catalog 顺序)。</summary>
    public static string BuildCodesCsv(IReadOnlyList<ListedFundItem> catalog)
    {
        if (catalog is null || catalog.Count == 0)
            return string.Empty;
        // Codes are joined as they are, without de-duplication or prefix stripping.
        return string.Join(",", catalog.Select(e => e.Code));
    }
}
