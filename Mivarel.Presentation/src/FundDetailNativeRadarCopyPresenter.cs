using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>风险收益评估卡 · 短因 · 风险说明文案均收拢到此（<see cref="UiMessages"/> 可改）。</summary>
public static class FundDetailNativeRadarCopyPresenter
{
    /// <summary>风险说明判据词 · 说明为空或含此词 → 无风险说明.</summary>
    public static string NoRiskNeedle => UiMessages.Get("FundDetailNativeRadarNoRiskNeedle", "暂无风险");

    /// <summary>短因 + 风险说明拼接分隔.</summary>
    public static string RiskMemoPrefix => UiMessages.Get("FundDetailNativeRadarRiskMemoPrefix", " · 风险说明：");
}
