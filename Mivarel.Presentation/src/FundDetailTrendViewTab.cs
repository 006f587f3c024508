/*
 * Six trend-area view tabs; default(FundDetailTrendViewTab) is HistoryNav.
 */
namespace Mivarel.Presentation;

/// <summary>基金详情走势区的视图页签；初始页签为 HistoryNav（成员 0）。</summary>
public enum FundDetailTrendViewTab
{
    HistoryNav,
    GuZhiTrend,
    HistoryTrend,
    ManagerAnalysis,
    CompanyAnalysis,
    FundRating
}
