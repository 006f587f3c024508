namespace Mivarel.Presentation;

/// <summary>
/// 走势区视图页签；成员 0 为初始页签（历史净值）。
/// </summary>
public enum FundDetailTrendViewTab
{
    HistoryNav,
    GuZhiTrend,
    HistoryTrend,
    ManagerAnalysis,
    CompanyAnalysis,
    FundRating
}
