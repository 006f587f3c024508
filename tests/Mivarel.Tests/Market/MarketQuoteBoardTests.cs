/*
 * Checks that the quote board builds one row per catalogue entry in catalogue order, derives
 * change from the previous close, marks the selected code and numbers rows from 1.
 */
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Index quote board, one row per catalogue index in catalogue order.
public class MarketQuoteBoardTests
{
    [Fact]
    public void Build_OneRowPerCatalogueEntry_ChangeFromPrevClose()
    {
        var rows = IndexMarketQuoteBoardPresenter.Build(
            [new IndexMarketQuoteInput("1A0001", "2024-01-05", 3030, 3000, 1e9, 1e11)],
            selectedCode: "1A0001");

        Assert.Equal(IndexMarketCatalog.BoardListEntries.Length, rows.Count);
        var sh = Assert.Single(rows, r => r.Code == "1A0001");
        Assert.Equal("上证指数", sh.DisplayName);
        // 3030 against a previous close of 3000 gives a change of 30 and 1%.
        Assert.Equal(30, sh.Change, 6);
        Assert.Equal(1, sh.ChangePercent, 6);
        Assert.True(sh.IsSelected);
        Assert.Equal(Enumerable.Range(1, rows.Count), rows.Select(r => r.Seq));

        // An index with no input still gets a row, with zero prices.
        var sz = Assert.Single(rows, r => r.Code == "399001");
        Assert.Equal(0, sz.Last);
        Assert.Equal("---", sz.LastText);
    }

    [Fact]
    public void Build_PrevCloseZero_ShowsNoChange()
    {
        // A zero previous close is expected to give zero change and zero percent instead of a
        // division result.
        var rows = IndexMarketQuoteBoardPresenter.Build(
            [new IndexMarketQuoteInput("1A0001", "2024-01-05", 3030, 0, 1e9, 1e11)], null);

        var sh = Assert.Single(rows, r => r.Code == "1A0001");
        Assert.Equal(0, sh.Change);
        Assert.Equal(0, sh.ChangePercent);
    }
}
