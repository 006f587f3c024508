/*
 * Holds the composite rating caption for the fund analysis tab, read through UiMessages.Get.
 */
namespace Mivarel.Presentation;

using Mivarel.Application.Ui;

/// <summary>基金分析 Tab 固定文案（平台无关）。</summary>
public static class FundDetailFundAnalysisCopyPresenter
{
    public static string CompositeRating => UiMessages.Get("FundDetailFundAnalysisCompositeRating", "综合评级");
}
