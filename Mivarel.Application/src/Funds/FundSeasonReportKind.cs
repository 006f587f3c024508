namespace Mivarel.Application.Funds;

/// <summary>报告类型：资产配置 / 行业配置 / 三大交叉持仓（与老版 period_center_type 对齐）。</summary>
public enum FundSeasonReportKind
{
    /// <summary>
    /// The enum value differs from period_center_type, so map explicitly.
    /// </summary>
    AssetAllocation = 0,    // period_center_type=9
    IndustryAllocation = 1, // period_center_type=11
    CrossHolding = 2,       // period_center_type=10
    IndustryDistribution = IndustryAllocation,
}
