/*
 * Supplies the display labels for the rating visuals. Each property looks up a UiMessages key with
 * a Chinese default and is evaluated on every access rather than cached, so a changed message
 * source shows on the next read. The labels are grouped as radar axis names, tier words, return
 * periods and company quality dimensions.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailRatingVisualCopyPresenter
{
    /// <summary>
    /// FundDetailRatingVisualBuilder compares axis labels to Return by ordinal equality, so this
    /// key must resolve to the same text on both reads during one build.
    /// </summary>
    public static string Return => UiMessages.Get("FdRatingVisReturn", "收益");
    public static string Volatility => UiMessages.Get("FdRatingVisVolatility", "波动");
    public static string Drawdown => UiMessages.Get("FdRatingVisDrawdown", "回撤");
    public static string RiskAdj => UiMessages.Get("FdRatingVisRiskAdj", "风险调整");
    /// <summary>
    /// Stronger and Weaker describe only the Return axis; Larger and Smaller describe every other
    /// axis.
    /// </summary>
    public static string Stronger => UiMessages.Get("FdRatingVisStronger", "偏强");
    public static string Weaker => UiMessages.Get("FdRatingVisWeaker", "偏弱");
    public static string Medium => UiMessages.Get("FdRatingVisMedium", "中等");
    public static string Larger => UiMessages.Get("FdRatingVisLarger", "较大");
    public static string Smaller => UiMessages.Get("FdRatingVisSmaller", "较小");
    /// <summary>
    /// These period labels pair in order with the rise texts that BuildStageLines reads from
    /// FundDetailState.
    /// </summary>
    public static string RiseWeek => UiMessages.Get("FdRatingVisRiseWeek", "周涨幅");
    public static string RiseMonth => UiMessages.Get("FdRatingVisRiseMonth", "月涨幅");
    public static string RiseQuarter => UiMessages.Get("FdRatingVisRiseQuarter", "季涨幅");
    public static string RiseHalfYear => UiMessages.Get("FdRatingVisRiseHalfYear", "半年涨幅");
    public static string RiseYear => UiMessages.Get("FdRatingVisRiseYear", "年涨幅");
    public static string RiseYtd => UiMessages.Get("FdRatingVisRiseYtd", "今年涨幅");
    public static string Rise2Y => UiMessages.Get("FdRatingVisRise2Y", "二年涨幅");
    public static string Rise3Y => UiMessages.Get("FdRatingVisRise3Y", "三年涨幅");
    public static string Rise5Y => UiMessages.Get("FdRatingVisRise5Y", "五年涨幅");
    /// <summary>
    /// Labels for the six company quality bars, in the order BuildCompanyDimensionBars emits them.
    /// </summary>
    public static string Product => UiMessages.Get("FdRatingVisProduct", "产品");
    public static string Manager => UiMessages.Get("FdRatingVisManager", "经理");
    public static string Coverage => UiMessages.Get("FdRatingVisCoverage", "覆盖");
    public static string LineBalance => UiMessages.Get("FdRatingVisLineBalance", "产品线均衡");
    public static string TeamStability => UiMessages.Get("FdRatingVisTeamStability", "团队稳定性");
    public static string RiskControl => UiMessages.Get("FdRatingVisRiskControl", "风控");
}
