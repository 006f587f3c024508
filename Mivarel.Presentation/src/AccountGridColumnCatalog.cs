/*
 * Defines the column layouts of the account grids as static read-only lists of column records,
 * each with a key, a header text, a pixel width and an optional group header. The full lists for
 * the holdings, deal, cash, valuation and interval tables are built first. The WinUI surface
 * variants are then derived from them by skipping, taking or appending columns, so every scrolling
 * part and most fixed parts follow the same source order. Callers get a list by table id from
 * GetColumns, the number of leading columns to freeze from FixedColumnCount and a display title
 * from TableName, and size the scroll content with ContentMinWidth.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>表格列定义（列标识、表头、宽度、分组表头）。</summary>
public sealed record AccountGridColumnDef(
    string Id,
    string Title,
    int Width,
    string? GroupHeader = null,
    string? WinUiTitle = null)
{
    /// <summary>
    /// Declaring this property explicitly replaces the one the record would generate for the
    /// positional parameter; it is initialized from that parameter, so Col and the positional
    /// constructor still set it, and the init accessor also lets a with-expression change it.
    /// HeaderText reads it and falls back to Title when it is null, empty or whitespace.
    /// </summary>
    public string? WinUiTitle { get; init; } = WinUiTitle;
    /// <summary>单元格对齐方式。</summary>
    public AccountGridTextAlign Align { get; init; } = AccountGridTextAlign.Left;

    /// <summary>优先 <see cref="WinUiTitle"/>；否则 <see cref="Title"/>。</summary>
    public string HeaderText =>
        string.IsNullOrWhiteSpace(WinUiTitle) ? Title : WinUiTitle!;
}

/// <summary>表格列配置唯一出处。</summary>
public static class AccountGridColumnCatalog
{
    /// <summary>
    /// The twelve group header texts in a fixed order. These are exactly the groups that appear in
    /// Holdings, and Holdings uses no other group. The order here does not follow the column order
    /// in Holdings, where Day is followed by PeriodHoldings and Cumulative before Week. Code that
    /// lays out group headers from this list cannot assume that the columns of one group are
    /// contiguous in the position this list implies.
    /// </summary>
    public static IReadOnlyList<string?> HoldingsGroupHeaders { get; } =
    [
        AccountGridColumnCopyPresenter.GroupDay,
        AccountGridColumnCopyPresenter.GroupWeek,
        AccountGridColumnCopyPresenter.GroupMonth,
        AccountGridColumnCopyPresenter.GroupQuarter,
        AccountGridColumnCopyPresenter.GroupHalfYear,
        AccountGridColumnCopyPresenter.GroupYear,
        AccountGridColumnCopyPresenter.GroupThisYear,
        AccountGridColumnCopyPresenter.GroupTwoYear,
        AccountGridColumnCopyPresenter.GroupThreeYear,
        AccountGridColumnCopyPresenter.GroupFiveYear,
        AccountGridColumnCopyPresenter.GroupPeriodHoldings,
        AccountGridColumnCopyPresenter.GroupCumulative
    ];

    /// <summary>
    /// Full holdings layout of 55 columns: 7 ungrouped leading columns, the Day group (3), the
    /// PeriodHoldings group (9), the ungrouped invest_type, the Cumulative group (8), and then 3
    /// columns each for the nine groups from Week to FiveYear. Many titles repeat across groups,
    /// such as ColProfit and ColYield, so Id is the only unique key, and the group header is what
    /// tells the columns apart on screen. Static property initializers run in textual order, so
    /// this list must stay above HoldingsScrollWinUi, which reads it through Skip(2). That scroll
    /// list holds the remaining 53 columns, taken from this full layout rather than from
    /// HoldingsWinUiSurface.
    /// </summary>
    public static IReadOnlyList<AccountGridColumnDef> Holdings { get; } =
    [
        Col("code", AccountGridColumnCopyPresenter.ColCode, 55),
        Col("name", AccountGridColumnCopyPresenter.ColName, 110),
        Col("date", AccountGridColumnCopyPresenter.ColLatestDate, 85),
        Col("nav", AccountGridColumnCopyPresenter.ColNav, 65),
        Col("nav_chg", AccountGridColumnCopyPresenter.ColNavChg, 70),
        Col("qty", AccountGridColumnCopyPresenter.ColHoldQty, 100),
        Col("mkt", AccountGridColumnCopyPresenter.ColHoldMkt, 110),
        Col("day_pl", AccountGridColumnCopyPresenter.ColProfit, 90, AccountGridColumnCopyPresenter.GroupDay),
        Col("day_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupDay),
        Col("day_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupDay),
        Col("period_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("period_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("cost_nav", AccountGridColumnCopyPresenter.ColCostNav, 65, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("cost", AccountGridColumnCopyPresenter.ColCost, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("total_invest", AccountGridColumnCopyPresenter.ColTotalInvest, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("redeem", AccountGridColumnCopyPresenter.ColRedeemAmt, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("cash_div", AccountWorkbenchRouteCopyPresenter.AliasCashDividend, 100, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("out_amt", AccountGridColumnCopyPresenter.ColOutAmt, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("in_amt", AccountGridColumnCopyPresenter.ColInAmt, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("invest_type", AccountGridColumnCopyPresenter.ColInvestType, 65),
        Col("sum_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_yield", AccountGridColumnCopyPresenter.ColYield, 80, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_cost", AccountGridColumnCopyPresenter.ColCost, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_invest", AccountGridColumnCopyPresenter.ColTotalInvest, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_redeem", AccountGridColumnCopyPresenter.ColRedeemAmt, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_cash_div", AccountWorkbenchRouteCopyPresenter.AliasCashDividend, 100, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_out", AccountGridColumnCopyPresenter.ColOutAmt, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("sum_in", AccountGridColumnCopyPresenter.ColInAmt, 110, AccountGridColumnCopyPresenter.GroupCumulative),
        Col("week_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupWeek),
        Col("week_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupWeek),
        Col("week_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupWeek),
        Col("month_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupMonth),
        Col("month_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupMonth),
        Col("month_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupMonth),
        Col("quarter_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupQuarter),
        Col("quarter_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupQuarter),
        Col("quarter_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupQuarter),
        Col("halfyear_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupHalfYear),
        Col("halfyear_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupHalfYear),
        Col("halfyear_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupHalfYear),
        Col("year_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupYear),
        Col("year_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupYear),
        Col("year_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupYear),
        Col("thisyear_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupThisYear),
        Col("thisyear_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupThisYear),
        Col("thisyear_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupThisYear),
        Col("twoyear_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupTwoYear),
        Col("twoyear_yield", AccountGridColumnCopyPresenter.ColYield, 80, AccountGridColumnCopyPresenter.GroupTwoYear),
        Col("twoyear_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupTwoYear),
        Col("threeyear_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupThreeYear),
        Col("threeyear_yield", AccountGridColumnCopyPresenter.ColYield, 85, AccountGridColumnCopyPresenter.GroupThreeYear),
        Col("threeyear_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupThreeYear),
        Col("fiveyear_pl", AccountGridColumnCopyPresenter.ColProfit, 110, AccountGridColumnCopyPresenter.GroupFiveYear),
        Col("fiveyear_yield", AccountGridColumnCopyPresenter.ColYield, 85, AccountGridColumnCopyPresenter.GroupFiveYear),
        Col("fiveyear_rel", AccountGridColumnCopyPresenter.ColRelYield, 85, AccountGridColumnCopyPresenter.GroupFiveYear)
    ];

    /// <summary>持仓表外壳列（今日收益、今日涨幅两列使用 WinUI 表头别名）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> HoldingsWinUiSurface { get; } =
    [
        Col("code", AccountGridColumnCopyPresenter.ColCode, 55),
        Col("name", AccountGridColumnCopyPresenter.ColName, 110),
        Col("date", AccountGridColumnCopyPresenter.ColLatestDate, 85),
        Col("nav", AccountGridColumnCopyPresenter.ColNav, 65),
        Col("nav_chg", AccountGridColumnCopyPresenter.ColNavChg, 70),
        Col("qty", AccountGridColumnCopyPresenter.ColHoldQty, 100),
        Col("mkt", AccountGridColumnCopyPresenter.ColHoldMkt, 110),
        Col("day_pl", AccountGridColumnCopyPresenter.ColProfit, 90, AccountGridColumnCopyPresenter.GroupDay, AccountGridColumnCopyPresenter.WinUiTodayPl),
        Col("day_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupDay, AccountGridColumnCopyPresenter.WinUiTodayChg),
        Col("period_pl", AccountGridColumnCopyPresenter.ColProfit, 100, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("period_yield", AccountGridColumnCopyPresenter.ColYield, 70, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("cost_nav", AccountGridColumnCopyPresenter.ColCostNav, 65, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("total_invest", AccountGridColumnCopyPresenter.ColTotalInvest, 110, AccountGridColumnCopyPresenter.GroupPeriodHoldings),
        Col("invest_type", AccountGridColumnCopyPresenter.ColInvestType, 65),
    ];

    /// <summary>持仓表外壳固定区（代码、名称两列）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> HoldingsFixedWinUi { get; } =
    [
        Col("code", AccountGridColumnCopyPresenter.ColCode, 82),
        Col("name", AccountGridColumnCopyPresenter.ColName, 110),
    ];

    /// <summary>持仓表外壳右侧滚动区的物理列序（与 <see cref="HoldingsFixedWinUi"/> 连续拼接）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> HoldingsScrollWinUi { get; } =
        Holdings.Skip(2).ToArray();

    /// <summary>
    /// Deal table of 11 ungrouped columns with no fixed area; FixedColumnCount returns 0 for it.
    /// The 400-pixel remark column accounts for most of the width ContentMinWidth computes for this
    /// list.
    /// </summary>
    public static IReadOnlyList<AccountGridColumnDef> Deal { get; } =
    [
        Col("date", AccountGridColumnCopyPresenter.ColDate, 110),
        Col("code", AccountGridColumnCopyPresenter.ColCode, 60),
        Col("name", AccountGridColumnCopyPresenter.ColName, 160),
        Col("type", AccountGridColumnCopyPresenter.ColDealType, 90),
        Col("amount", AccountGridColumnCopyPresenter.ColAmount, 110),
        Col("qty", AccountGridColumnCopyPresenter.ColQty, 100),
        Col("nav", AccountGridColumnCopyPresenter.ColNav, 70),
        Col("total_qty", AccountGridColumnCopyPresenter.ColTotalQty, 110),
        Col("fee", AccountGridColumnCopyPresenter.ColFee, 100),
        Col("source", AccountGridColumnCopyPresenter.ColSource, 65),
        Col("remark", AccountGridColumnCopyPresenter.ColRemark, 400)
    ];

    /// <summary>
    /// Cash table of 6 ungrouped columns. It shares the date, type, amount, source and remark keys
    /// and widths with Deal, but it has its own balance column.
    /// </summary>
    public static IReadOnlyList<AccountGridColumnDef> Money { get; } =
    [
        Col("date", AccountGridColumnCopyPresenter.ColDate, 110),
        Col("type", AccountGridColumnCopyPresenter.ColDealType, 90),
        Col("amount", AccountGridColumnCopyPresenter.ColAmount, 110),
        Col("balance", AccountGridColumnCopyPresenter.ColCashBalance, 120),
        Col("source", AccountGridColumnCopyPresenter.ColSource, 65),
        Col("remark", AccountGridColumnCopyPresenter.ColRemark, 400)
    ];

    /// <summary>
    /// Valuation layout of 12 columns: three ungrouped leading columns (code, name, reference NAV),
    /// six under the Estimate group and three under the Actual group. The leading three are the
    /// ones FixedColumnCount freezes for this table. ValuationWinUiSurface, and through it the
    /// fixed and scroll variants, is built from this list, so it must stay declared above them. Any
    /// column added before position 3 moves the boundary between the fixed and scroll areas.
    /// </summary>
    public static IReadOnlyList<AccountGridColumnDef> Valuation { get; } =
    [
        Col("code", AccountGridColumnCopyPresenter.ColCode, 82),
        Col("name", AccountGridColumnCopyPresenter.ColName, 160),
        Col("ref_nav", AccountGridColumnCopyPresenter.ColYestAdjNav, 100),
        Col("qty", AccountGridColumnCopyPresenter.ColHoldQty, 88, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("date", AccountGridColumnCopyPresenter.ColEstDate, 100, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("time", AccountGridColumnCopyPresenter.ColEstTime, 70, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("est_nav", AccountGridColumnCopyPresenter.ColEstAdjNav, 96, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("est_chg", AccountGridColumnCopyPresenter.ColEstChg, 70, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("est_pl", AccountGridColumnCopyPresenter.ColEstPl, 100, AccountGridColumnCopyPresenter.GroupEstimate),
        Col("act_nav", AccountGridColumnCopyPresenter.ColActAdjNav, 96, AccountGridColumnCopyPresenter.GroupActual),
        Col("act_chg", AccountGridColumnCopyPresenter.ColActChg, 70, AccountGridColumnCopyPresenter.GroupActual),
        Col("act_pl", AccountGridColumnCopyPresenter.ColActPl, 100, AccountGridColumnCopyPresenter.GroupActual)
    ];

    /// <summary>估值表外壳：在 <see cref="Valuation"/> 各列之后追加末列偏离。</summary>
    public static IReadOnlyList<AccountGridColumnDef> ValuationWinUiSurface { get; } =
        Valuation.Concat(
        [
            Col("deviation", AccountGridColumnCopyPresenter.ColDeviation, 72, AccountGridColumnCopyPresenter.GroupActual)
        ]).ToArray();

    /// <summary>估值表外壳固定区（与 <see cref="Valuation"/> 前三格一致）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> ValuationFixedWinUi { get; } =
        ValuationWinUiSurface.Take(3).ToArray();

    /// <summary>估值表外壳右侧滚动区物理序。</summary>
    public static IReadOnlyList<AccountGridColumnDef> ValuationScrollWinUi { get; } =
        ValuationWinUiSurface.Skip(3).ToArray();

    /// <summary>区间总览（「阶段汇总」）字段序。</summary>
    public static IReadOnlyList<AccountGridColumnDef> Interval { get; } =
    [
        Col("code", AccountGridColumnCopyPresenter.ColCode, 55),
        Col("name", AccountGridColumnCopyPresenter.ColName, 110),
        Col("nav_chg", AccountGridColumnCopyPresenter.ColNavChg, 80),
        Col("period_pl", AccountGridColumnCopyPresenter.ColPeriodPl, 100),
        Col("period_yield", AccountGridColumnCopyPresenter.ColPeriodYield, 80),
        Col("rel_invest", AccountGridColumnCopyPresenter.ColRelInvest, 110),
        Col("rel_yield", AccountGridColumnCopyPresenter.ColRelYield, 80),
        Col("begin_date", AccountGridColumnCopyPresenter.ColBeginDate, 110),
        Col("begin_nav", AccountGridColumnCopyPresenter.ColBeginNav, 75),
        Col("begin_qty", AccountGridColumnCopyPresenter.ColBeginQty, 110),
        Col("begin_pl", AccountGridColumnCopyPresenter.ColBeginPl, 100),
        Col("begin_yield", AccountGridColumnCopyPresenter.ColBeginYield, 80),
        Col("begin_cost", AccountGridColumnCopyPresenter.ColBeginCost, 110),
        Col("begin_asset", AccountGridColumnCopyPresenter.ColBeginAsset, 110),
        Col("begin_mkt", AccountGridColumnCopyPresenter.ColBeginMkt, 110),
        Col("end_date", AccountGridColumnCopyPresenter.ColEndDate, 110),
        Col("end_nav", AccountGridColumnCopyPresenter.ColEndNav, 75),
        Col("end_qty", AccountGridColumnCopyPresenter.ColEndQty, 110),
        Col("end_pl", AccountGridColumnCopyPresenter.ColEndPl, 100),
        Col("end_yield", AccountGridColumnCopyPresenter.ColEndYield, 80),
        Col("end_cost", AccountGridColumnCopyPresenter.ColEndCost, 110),
        Col("end_asset", AccountGridColumnCopyPresenter.ColEndAsset, 110),
        Col("end_mkt", AccountGridColumnCopyPresenter.ColEndMkt, 110)
    ];

    /// <summary>阶段收益特征：分段标签、区间、派生百分比列。</summary>
    public static IReadOnlyList<AccountGridColumnDef> PeriodStage { get; } =
    [
        Col("label", AccountGridColumnCopyPresenter.ColStage, 90),
        Col("begin_date", AccountGridColumnCopyPresenter.ColStartDate, 136),
        Col("end_date", AccountGridColumnCopyPresenter.ColFinishDate, 136),
        Col("profit", AccountGridColumnCopyPresenter.ColPl, 110),
        Col("asset_return", AccountGridColumnCopyPresenter.ColAssetReturnPct, 110),
        Col("pl_asset", AccountGridColumnCopyPresenter.ColPlAssetPct, 110),
        Col("pl_mkt", AccountGridColumnCopyPresenter.ColPlMktPct, 110)
    ];

    /// <summary>区间表外壳固定区，<b>2</b> 列（<c>Interval.code</c> / <c>name</c>）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> IntervalFixedWinUi { get; } =
        [.. Interval.Take(2)];

    /// <summary>区间表外壳滚动区（与 <see cref="Interval"/> 后续序一致）。</summary>
    public static IReadOnlyList<AccountGridColumnDef> IntervalScrollWinUi { get; } =
        [.. Interval.Skip(2)];

    /// <summary>
    /// Returns only the full base lists. The WinUI surface, fixed and scroll variants and
    /// PeriodStage are never returned from here, so callers read those properties directly. An id
    /// outside the five handled values throws ArgumentOutOfRangeException and does not return an
    /// empty list.
    /// </summary>
    public static IReadOnlyList<AccountGridColumnDef> GetColumns(AccountGridTableId tableId) =>
        tableId switch
        {
            AccountGridTableId.Holdings => Holdings,
            AccountGridTableId.Deal => Deal,
            AccountGridTableId.Money => Money,
            AccountGridTableId.Valuation => Valuation,
            AccountGridTableId.Interval => Interval,
            _ => throw new ArgumentOutOfRangeException(nameof(tableId), tableId, null)
        };

    /// <summary>
    /// Counts how many leading columns of the GetColumns list are frozen. The values 2 and 3 match
    /// the sizes of HoldingsFixedWinUi and ValuationFixedWinUi and have to be changed together with
    /// them. Every other id, including Interval and any unknown value, gets 0 and does not throw,
    /// unlike GetColumns and TableName.
    /// </summary>
    public static int FixedColumnCount(AccountGridTableId tableId) =>
        tableId switch
        {
            AccountGridTableId.Holdings => 2,
            AccountGridTableId.Valuation => 3,
            _ => 0
        };

    /// <summary>
    /// The holdings and interval titles come from the page-kind copy presenter, and the other three
    /// come from the column copy presenter. An unhandled id throws, as GetColumns does.
    /// </summary>
    public static string TableName(AccountGridTableId tableId) =>
        tableId switch
        {
            AccountGridTableId.Holdings => AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings,
            AccountGridTableId.Deal => AccountGridColumnCopyPresenter.TableDeal,
            AccountGridTableId.Money => AccountGridColumnCopyPresenter.TableMoney,
            AccountGridTableId.Valuation => AccountGridColumnCopyPresenter.TableValuation,
            AccountGridTableId.Interval => AccountWorkbenchPageKindCopyPresenter.TabPeriodFull,
            _ => throw new ArgumentOutOfRangeException(nameof(tableId), tableId, null)
        };

    /// <summary>按列宽求和，并加上列间距。</summary>
    public static double ContentMinWidth(IReadOnlyList<AccountGridColumnDef> columns, double columnSpacing = 0)
    {
        // A null list throws here, before Count is read.
        ArgumentNullException.ThrowIfNull(columns);
        // Without this early return, an empty list would yield 0 + spacing × (0 − 1), which is a
        // negative width.
        if (columns.Count == 0)
        {
            // Zero columns need no width and no gaps, whatever the spacing is.
            return 0;
        }

        // The sum is kept as a double, so adding int widths cannot overflow and the fractional
        // spacing can be added directly.
        var w = 0d;
        // An indexed loop over IReadOnlyList adds the widths in list order without LINQ.
        for (var i = 0; i < columns.Count; i++)
        {
            // Width is the pixel width fixed in the catalog entry; the header text length has no
            // effect on it.
            w += columns[i].Width;
        }

        // Gaps fall only between columns, so n columns have n − 1 gaps. For the Money list,
        // 110+90+110+120+65+400 = 895, and with spacing 8 the result is 895 + 8×5 = 935. The
        // spacing is not range-checked, so a negative value shrinks the result.
        return w + (columnSpacing * (columns.Count - 1));
    }

    /// <summary>
    /// Passes its arguments positionally to the record constructor. It never sets Align, so every
    /// column in this catalog keeps the default left alignment. The fourth argument becomes
    /// GroupHeader and the fifth becomes WinUiTitle, which is the order the HoldingsWinUiSurface
    /// entries rely on.
    /// </summary>
    private static AccountGridColumnDef Col(string id, string title, int width,
        string? group = null, string? winUiTitle = null) =>
        new(id, title, width, group, winUiTitle);
}
