/*
 * Eight bottom tabs, from Overview to Holdings; the default value is Overview.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基金详情底部“其他信息”页签；成员 0 为初始页签（概况）。
/// </summary>
public enum FundDetailTrendOtherInfoTab
{
    Overview,
    Manager,
    SubscribeRedeem,
    Dividend,
    Split,
    AssetAllocation,
    Industry,
    Holdings
}
