/*
 * Turns the risk-tolerance enum into label/value pairs for a drop-down. ToLabel takes each label
 * from RiskPortfolioRecommendationCopyPresenter, and any value other than the three named levels
 * gets RiskUnset. Options builds its list once, holding only Conservative, Balanced and
 * Aggressive. ResolveSelectedIndex maps a stored value back to its position in that list.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 风险承受度下拉选项（绑定安全）：把枚举桥接为「label（人话）+ value（枚举值）」对。
///
/// 设计：
/// • ID 保持枚举库值（0/1/2/3）；
/// • label 委托 <see cref="RiskPortfolioRecommendationCopyPresenter"/>（单一文案来源）；
/// • 0 = 未选 / 1 = 保守 / 2 = 稳健 / 3 = 进取。
/// </summary>
public static class RiskToleranceOptionPresenter
{
    /// <summary>占位文案，取自 <see cref="RiskToleranceOptionCopyPresenter.PlaceholderText"/>。</summary>
    public static string PlaceholderText => RiskToleranceOptionCopyPresenter.PlaceholderText;

    /// <summary>枚举 → 人话；其它值（含 Unknown）归 RiskUnset。</summary>
    public static string ToLabel(ClientRiskTolerance risk) => risk switch
    {
        ClientRiskTolerance.Conservative => RiskPortfolioRecommendationCopyPresenter.RiskConservative,
        ClientRiskTolerance.Balanced => RiskPortfolioRecommendationCopyPresenter.RiskSteady,
        ClientRiskTolerance.Aggressive => RiskPortfolioRecommendationCopyPresenter.RiskAggressive,
        _ => RiskPortfolioRecommendationCopyPresenter.RiskUnset,
    };

    /// <summary>所有可选项（仅用户显式选择档，不含 Unknown）。</summary>
    public static IReadOnlyList<RiskToleranceOption> Options { get; } =
    [
        new(ClientRiskTolerance.Conservative, ToLabel(ClientRiskTolerance.Conservative)),
        new(ClientRiskTolerance.Balanced, ToLabel(ClientRiskTolerance.Balanced)),
        new(ClientRiskTolerance.Aggressive, ToLabel(ClientRiskTolerance.Aggressive)),
    ];

    /// <summary>按当前值反查下拉里的位置。找不到返回 -1。</summary>
    public static int ResolveSelectedIndex(ClientRiskTolerance risk)
    {
        // This is a linear scan, so the list order sets the index: Conservative → 0, Balanced → 1,
        // Aggressive → 2.
        for (int i = 0; i < Options.Count; i++)
        {
            if (Options[i].Value == risk)
                return i;
        }
        // Any value that is not in Options lands here, so the caller gets -1 (no selection) and no
        // RiskUnset entry is picked.
        return -1;
    }
}
