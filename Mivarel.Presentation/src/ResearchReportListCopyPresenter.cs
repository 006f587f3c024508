/*
 * List-shell texts for fund research reports. ResearchCenterSource also serves as
 * ResearchArticleHtmlParser's default source, and NewFundReviewTitlePrefix drives
 * ResearchReportFundCodeParser.IsNewFundReviewTitle.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>基金研报列表壳文案（Vue FundAnalysisList）。</summary>
public static class ResearchReportListCopyPresenter
{
    public static string ResearchCenterSource => UiMessages.Get("ResearchReportListResearchCenterSource", "易天富基金研究中心");
    /// <summary>
    /// The needle is the bare category word. The prefix below adds the full-width colon that starts
    /// a review title.
    /// </summary>
    public static string NewFundReviewNeedle => UiMessages.Get("ResearchReportListNewFundReviewNeedle", "新基点评");
    public static string NewFundReviewTitlePrefix => UiMessages.Get("ResearchReportListNewFundReviewTitlePrefix", "新基点评：");

    /// <summary>
    /// Both progress texts fill {0} with the number loaded and {1} with the total, using invariant
    /// culture. For example, 20 and 57 become "…20/57…".
    /// </summary>
    public static string FormatNewFundLoaded(int loaded, int total)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("ResearchReportListFormatNewFundLoaded", "新基点评已加载 {0}/{1} 条"), loaded, total);

    public static string FormatStrategyLoaded(int loaded, int total)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("ResearchReportListFormatStrategyLoaded", "策略报告已加载 {0}/{1} 条"), loaded, total);

    public static string ListLoadFailedRetry => UiMessages.Get("ResearchReportListListLoadFailedRetry", "研报列表加载失败，请点击重试");

    public static string FormatListLoadFailed(string message)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("ResearchReportListFormatListLoadFailed", "研报列表加载失败：{0}"), message);
}
