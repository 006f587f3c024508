/*
 * Defines, for each bottom info table, a header list and a column list of equal length whose keys
 * match one to one. It also defines a fee column list without headers, and a helper that fits a
 * row to a column count. Header text comes from UiMessages under the prefix FdOtherInfoTable, with
 * the Chinese text as fallback. Every property is expression-bodied, so each read builds new lists
 * and looks the header text up again. Every column list has exactly one FillRemaining column, and
 * it is always the last one.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情底部“其他信息”各表的表头文字与列宽/对齐。每组 Headers 与 Columns 的列数一致，
/// 行单元格按列序号对应；持仓表的列数决定 FundDetailTrendOtherInfoTabPresenter 取哪些字段（12 / 9 / 7 / 3 列）。
/// </summary>
public static class FundDetailOtherInfoTableLayout
{
    /// <summary>
    /// One-letter aliases keep the column rows short; columns that pass no alignment take the
    /// optional parameter's default in FundDetailBottomInfoColumnDef.
    /// </summary>
    private const FundDetailTableColumnAlign L = FundDetailTableColumnAlign.Left;
    private const FundDetailTableColumnAlign C = FundDetailTableColumnAlign.Center;
    private const FundDetailTableColumnAlign R = FundDetailTableColumnAlign.Right;

    /// <summary>
    /// Builds the message key by prefix, so T("Rank", "序号") asks UiMessages for
    /// FdOtherInfoTableRank and passes 序号 as the fallback.
    /// </summary>
    private static string T(string key, string fallback) => UiMessages.Get("FdOtherInfoTable" + key, fallback);

    /// <summary>Order follows FundDetailBottomInfoManagerCard.DenseTableCells (seven cells) plus the biography.</summary>
    public static IReadOnlyList<string> ManagerHeaders =>
        [T("Name", "姓名"), T("Gender", "性别"), T("TenureStart", "任职日期"), T("TenureEnd", "离任日期"),
         T("Age", "年龄"), T("CareerYears", "从业年限"), T("Education", "学历"), T("Biography", "简介")];

    /// <summary>
    /// Arguments are key, width, then optional alignment; Name may not wrap, and Biography, 240
    /// wide, takes whatever width is left.
    /// </summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> ManagerColumns =>
    [
        new("Name", 80, L, IsNoWrap: true),
        new("Gender", 48),
        new("TenureStart", 96),
        new("TenureEnd", 96),
        new("Age", 56),
        new("CareerYears", 80),
        new("Education", 64),
        new("Biography", 240, L, FillRemaining: true),
    ];

    /// <summary>
    /// Nine headers; row cells are matched by column position, so any reorder here has to be
    /// matched in HoldingColumns and in the cells that fill the rows.
    /// </summary>
    public static IReadOnlyList<string> HoldingHeaders =>
        [T("Rank", "序号"), T("Code", "代码"), T("StockName", "名称"), T("Shares", "持股数(万股)"), T("MarketValue", "持仓市值(万元)"),
         T("NavRatio", "占净值比"), T("StockRatio", "占股票投资比"), T("TotalRatio", "占总股本比"), T("SharesDelta", "持股变动")];

    /// <summary>
    /// Every numeric column is right aligned; SharesDelta is the only column in this list with
    /// signed colouring.
    /// </summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> HoldingColumns =>
    [
        new("Rank", 44),
        new("Code", 72),
        new("StockName", 96, L, IsNoWrap: true),
        new("Shares", 96, R),
        new("MarketValue", 104, R),
        new("NavRatio", 80, R),
        new("StockRatio", 88, R),
        new("TotalRatio", 88, R),
        new("SharesDelta", 96, R, FillRemaining: true, UseSignedColor: true),
    ];

    /// <summary>估值视图的持仓表：持仓字段加实时行情与贡献率，共 12 列。</summary>
    public static IReadOnlyList<string> GuZhiHoldingHeaders =>
        [T("Code", "代码"), T("StockName", "名称"), T("Shares", "持股数(万股)"), T("MarketValue", "持仓市值(万元)"), T("NavRatio", "占净值比"),
         T("LastPrice", "最新价"), T("Change", "涨跌"), T("ChangePct", "涨跌幅"), T("ContributionRate", "贡献率"),
         T("PrevClose", "昨收"), T("Open", "今开"), T("CurrentMv", "当前市值(万元)")];

    /// <summary>
    /// Compared with HoldingColumns, Rank is dropped; Change, ChangePct and ContributionRate carry
    /// signed colouring, and CurrentMv fills the rest.
    /// </summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> GuZhiHoldingColumns =>
    [
        new("Code", 72),
        new("StockName", 96, L, IsNoWrap: true),
        new("Shares", 96, R),
        new("MarketValue", 104, R),
        new("NavRatio", 72, R),
        new("LastPrice", 72, R),
        new("Change", 64, R, UseSignedColor: true),
        new("ChangePct", 72, R, UseSignedColor: true),
        new("ContributionRate", 72, R, UseSignedColor: true),
        new("PrevClose", 72, R),
        new("Open", 72, R),
        new("CurrentMv", 104, R, FillRemaining: true),
    ];

    public static IReadOnlyList<string> DividendHeaders =>
        [T("AnnounceDay", "公告日"), T("RecordDay", "权益登记日"), T("ExDividendDay", "除息日"), T("PayoutPerShare", "每份派息(元)"), T("PayDay", "红利发放日")];

    /// <summary>
    /// All five columns are 104 wide; PayoutPerShare is right aligned, and PayDay is centered and
    /// fills the remaining width.
    /// </summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> DividendColumns =>
    [
        new("AnnounceDay", 104),
        new("RecordDay", 104),
        new("ExDividendDay", 104),
        new("PayoutPerShare", 104, R),
        new("PayDay", 104, C, FillRemaining: true),
    ];

    /// <summary>
    /// Reuses the AnnounceDay key of the dividend table, so both tables show the same announce-day
    /// header text.
    /// </summary>
    public static IReadOnlyList<string> SplitHeaders =>
        [T("AnnounceDay", "公告日"), T("ConvertDay", "折算日"), T("SplitType", "拆分类型"), T("SplitRatio", "拆分比例")];

    public static IReadOnlyList<FundDetailBottomInfoColumnDef> SplitColumns =>
    [
        new("AnnounceDay", 104),
        new("ConvertDay", 104),
        new("SplitType", 120),
        new("SplitRatio", 120, R, FillRemaining: true),
    ];

    public static IReadOnlyList<string> AssetAllocationHeaders =>
        [T("Rank", "序号"), T("AssetType", "资产类别"), T("NavRatio", "占净值比")];

    public static IReadOnlyList<FundDetailBottomInfoColumnDef> AssetAllocationColumns =>
    [
        new("Rank", 44),
        new("AssetType", 160, L),
        new("NavRatio", 96, R, FillRemaining: true),
    ];

    public static IReadOnlyList<string> IndustryHeaders =>
        [T("Rank", "序号"), T("Industry", "行业"), T("IndustryMv", "市值(万元)"), T("IndustryMvDelta", "市值变动"),
         T("NavRatio", "占净值比"), T("NavRatioDelta", "占比变动"), T("StockRatio", "占股票投资比")];

    /// <summary>
    /// The two Delta columns use signed colouring, while the absolute values beside them do not.
    /// </summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> IndustryColumns =>
    [
        new("Rank", 44),
        new("Industry", 140, L, IsNoWrap: true),
        new("IndustryMv", 104, R),
        new("IndustryMvDelta", 96, R, UseSignedColor: true),
        new("NavRatio", 80, R),
        new("NavRatioDelta", 80, R, UseSignedColor: true),
        new("StockRatio", 96, R, FillRemaining: true),
    ];

    /// <summary>Matches the five cells of FundDetailSgshFeePresenter's rows.</summary>
    public static IReadOnlyList<FundDetailBottomInfoColumnDef> FeeColumns =>
    [
        new("FeeType", 96),
        new("ChargeMode", 96),
        new("AmountRange", 160),
        new("HoldingRange", 160),
        new("FeeRate", 96, R, FillRemaining: true),
    ];

    /// <summary>
    /// Brings a row to exactly <paramref name="columnCount"/> cells: extra cells are dropped and
    /// missing ones are left blank.
    /// </summary>
    public static IReadOnlyList<string> PadCells(IReadOnlyList<string> cells, int columnCount)
    {
        // Math.Max keeps the List capacity from going negative; a negative columnCount then skips
        // the loop and returns an empty list.
        var padded = new List<string>(Math.Max(columnCount, 0));
        for (var i = 0; i < columnCount; i++)
        {
            // Positions past cells.Count become empty strings: cells [a, b, c] give [a, b, c, ""]
            // with columnCount 4, and [a, b] with 2.
            padded.Add(i < cells.Count ? cells[i] : string.Empty);
        }
        return padded;
    }
}
