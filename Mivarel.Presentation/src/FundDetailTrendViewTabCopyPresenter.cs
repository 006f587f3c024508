/*
 * Provides the trend area's tab titles. Each is read through UiMessages.Get with a message key and
 * a Chinese fallback. DescribeTab in FundDetailTrendViewTabPresenter chooses among them.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailTrendViewTabCopyPresenter
{
    public static string GuZhiTrend => UiMessages.Get("FundDetailTrendViewTabGuZhiTrend", "实时估值走势");

    public static string FundRating => UiMessages.Get("FundDetailTrendViewTabFundRating", "基金评级");

    public static string ManagerAnalysis => UiMessages.Get("FundDetailTrendViewTabManagerAnalysis", "基金经理分析");

    public static string CompanyAnalysis => UiMessages.Get("FundDetailTrendViewTabCompanyAnalysis", "基金公司分析");

    public static string HistoryNav => UiMessages.Get("FundDetailTrendViewTabHistoryNav", "历史净值走势");
}
