/*
 * Builds fixed Chinese label strings for the manager, company, rating and holdings views by
 * concatenating the fund code, name or year into set phrases.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基金详情经理/公司分析与重仓透视标签文案。
/// </summary>
public static class FundDetailAnalysisCopyPresenter
{
    public static string FormatManagerAnalysisFailed(string fundCode) =>
        "基金经理分析：" + fundCode + " 加载失败";

    public static string FormatManagerAnalysis(string fundCode) =>
        "基金经理分析：" + fundCode;

    public static string FormatCompanyAnalysisFailed(string fundCode) =>
        "基金公司分析：" + fundCode + " 加载失败";

    public static string FormatCompanyAnalysis(string fundCode) =>
        "基金公司分析：" + fundCode;

    /// <summary>
    /// Uses the numeric manager id only when it is present and positive; a null, zero or negative
    /// id falls back to the name.
    /// </summary>
    public static string FormatManagerListLocate(int? mgrUid, string name)
    {
        if (mgrUid.HasValue && mgrUid.Value > 0)
            return "经理列表定位：编号 " + mgrUid.Value;
        return "经理列表定位：" + name;
    }

    public static string FormatLocateManager(string name) =>
        "定位基金经理：" + name;

    public static string FormatSwitchFundDetail(string fundCode) =>
        "切换基金详情：" + fundCode;

    /// <summary>
    /// Only a null star text selects the no-rating-detail wording; an empty string still takes the
    /// second branch.
    /// </summary>
    public static string FormatFundRating(string fundCode, string? starText) =>
        starText is null
            ? "基金评级：" + fundCode + " 暂无评级详情"
            : "基金评级：" + fundCode + " " + starText;

    public static string FormatHoldingsFailed(string fundCode, int calYear) =>
        "重仓透视：" + fundCode + " " + calYear + " 加载失败";

    public static string FormatHoldings(string fundCode, string panelTitle) =>
        "重仓透视：" + fundCode + " " + panelTitle;

    public static string FormatFundRatingFailed(string fundCode) =>
        "基金评级：" + fundCode + " 加载失败";
}
