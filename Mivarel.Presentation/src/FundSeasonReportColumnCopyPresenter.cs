/*
 * Provides the season report's column header texts, each fetched from UiMessages.Get by key with a
 * Chinese default on every read. Three of them, AssetAllocation, IndustryAllocation and
 * CrossHolding, also serve as tab identities in FundSeasonReportColumnPresenter, which compares
 * its tab argument against them. Changing their message text therefore changes tab matching as
 * well as labels. SharePct is reused as the header of both industry share columns.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>季报报表列显示名（getUiMessages 主源）。</summary>
public static class FundSeasonReportColumnCopyPresenter
{
    public static string HoldingFundCount => UiMessages.Get("FsReportColHoldingFundCount", "持股基金数");
    public static string CrossHolding => UiMessages.Get("FsReportColCrossHolding", "交叉持股");
    public static string WeightSum => UiMessages.Get("FsReportColWeightSum", "权重合计");
    public static string IndustryTop1 => UiMessages.Get("FsReportColIndustryTop1", "第一行业");
    public static string IndustryTop2 => UiMessages.Get("FsReportColIndustryTop2", "第二行业");
    public static string StockCode => UiMessages.Get("FsReportColStockCode", "股票代码");
    public static string StockName => UiMessages.Get("FsReportColStockName", "股票名称");
    public static string IndustryAllocation => UiMessages.Get("FsReportColIndustryAllocation", "行业配置");
    public static string AssetAllocation => UiMessages.Get("FsReportColAssetAllocation", "资产配置");
    public static string Code => UiMessages.Get("FsReportColCode", "代码");
    public static string Bond => UiMessages.Get("FsReportColBond", "债券");
    public static string Other => UiMessages.Get("FsReportColOther", "其他");
    public static string SharePct => UiMessages.Get("FsReportColSharePct", "占比");
    public static string Name => UiMessages.Get("FsReportColName", "名称");
    public static string Seq => UiMessages.Get("FsReportColSeq", "序号");
    public static string Warrant => UiMessages.Get("FsReportColWarrant", "权证");
    public static string Cash => UiMessages.Get("FsReportColCash", "现金");
    public static string Stock => UiMessages.Get("FsReportColStock", "股票");
}
