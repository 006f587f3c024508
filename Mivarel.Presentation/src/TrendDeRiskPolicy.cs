/*
 * Evaluate turns a market EMA snapshot into a decision. It triggers only when both the
 * down-channel flag and the broken-377 flag read "true". Apply takes a negative percent, such as
 * the decision's EquityDeltaPct, and scales every equity-role sleeve by a single factor. The
 * amount removed goes into the first fixed-income sleeve, so the sleeve total stays the same. Both
 * steps classify roles through two Ordinal sets built from TrendDeRiskCopyPresenter names.
 */
using Mivarel.Application.Market;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 大盘中期风控纯策略的判定结果。
/// <para>
/// 触发判据：
///  - 触发 = <c>market_down_channel == "true"</c> 且 <c>market_broken_377 == "true"</c>；
///  - 否则（或结论缺失）= 未触发。
/// 触发后仅对股票明细（<see cref="TrendDeRiskPolicy.IsEquityRole"/>）等比小幅减仓（默认 -25%），差额并入固收类明细
/// （<see cref="TrendDeRiskPolicy.IsFixedIncomeRole"/> 首条），保持模型总权益不变。
/// 仅"系统建议"层，不暴露任何执行动作。
/// 文案经 <see cref="TrendDeRiskCopyPresenter"/> / <see cref="UiMessages"/>。
/// </para>
/// </summary>
public sealed record TrendDeRiskDecision(
    TrendDeRiskState State,
    string Reason,
    decimal EquityDeltaPct)
{
    /// <summary>
    /// Returns the Unknown state with a zero delta, so a later Apply call with this delta leaves
    /// the sleeves unchanged.
    /// </summary>
    public static TrendDeRiskDecision None(string reason)
        => new(TrendDeRiskState.Unknown, reason, 0m);
}

public static class TrendDeRiskPolicy
{
    /// <summary>触发时对股票明细等比的减仓点数（默认 25%）。</summary>
    public const decimal DefaultEquityDeltaPct = 25m;

    // 明细 role 集合，按 StringComparer.Ordinal 完全相等匹配。
    private static readonly System.Collections.Generic.HashSet<string> EquityRoles = new(System.StringComparer.Ordinal)
    {
        TrendDeRiskCopyPresenter.BalancedEquity,
        TrendDeRiskCopyPresenter.RotationEquity,
        TrendDeRiskCopyPresenter.BroadIndex,
        TrendDeRiskCopyPresenter.HybridEnhance,
        TrendDeRiskCopyPresenter.ActiveEquity,
        TrendDeRiskCopyPresenter.BalancedSupplement,
        TrendDeRiskCopyPresenter.ThemeSatellite,
    };

    /// <summary>
    /// The order of the set does not matter. Apply picks the first sleeve in list order whose role
    /// is found here.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> FixedIncomeRoles = new(System.StringComparer.Ordinal)
    {
        TrendDeRiskCopyPresenter.MoneyBase,
        TrendDeRiskCopyPresenter.RateBond,
        TrendDeRiskCopyPresenter.CreditBondEnhance,
        TrendDeRiskCopyPresenter.Money,
        TrendDeRiskCopyPresenter.FixedIncomePlus,
        TrendDeRiskCopyPresenter.CashBuffer,
    };

    /// <summary>判定某明细是否属于权益/风险资产角色（用于建议折算）。</summary>
    public static bool IsEquityRole(string role) => EquityRoles.Contains(role);

    /// <summary>判定某明细是否属于固收/底仓类角色（缺省叠加目标）。</summary>
    public static bool IsFixedIncomeRole(string role) => FixedIncomeRoles.Contains(role);

    /// <summary>判定某明细是否属于权益类或固收类已知角色。</summary>
    public static bool IsKnownRole(string role) => EquityRoles.Contains(role) || FixedIncomeRoles.Contains(role);

    /// <summary>
    /// The sign of equityDeltaPct is ignored: passing 25 or -25 both give -25 when the rule
    /// triggers.
    /// </summary>
    public static TrendDeRiskDecision Evaluate(MarketEmaConclusionSnapshot? ema, decimal equityDeltaPct = DefaultEquityDeltaPct)
    {
        if (ema is null || !ema.Found)
            return TrendDeRiskDecision.None(TrendDeRiskCopyPresenter.MarketConclusionMissing);

        // A null flag becomes an empty string, and the trimmed text is also what appears in the
        // reason message.
        var down = (ema.MarketDownChannel ?? string.Empty).Trim();
        var broken = (ema.MarketBroken377 ?? string.Empty).Trim();
        // The comparison ignores case, so a flag of " TRUE " counts as true after trimming.
        var downTrue = string.Equals(down, "true", System.StringComparison.OrdinalIgnoreCase);
        var brokenTrue = string.Equals(broken, "true", System.StringComparison.OrdinalIgnoreCase);

        if (downTrue && brokenTrue)
        {
            return new TrendDeRiskDecision(
                TrendDeRiskState.DeRisk,
                TrendDeRiskCopyPresenter.FormatTriggered(down, broken),
                -System.Math.Abs(equityDeltaPct));
        }

        // Any other flag combination gives Normal with a zero delta, including blank flags or
        // values such as "false" or "1".
        return new TrendDeRiskDecision(
            TrendDeRiskState.Normal,
            TrendDeRiskCopyPresenter.FormatNotTriggered(Describe(down), Describe(broken)),
            0m);
    }

    /// <summary>
    /// 对受控模型体系明细列表执行"可控再平衡折算"：所有"权益/风险资产"目标同比减
    /// <paramref name="deltaPct"/>%，差额整体并入第一条固收类目标；保持总权益不变。
    /// 当 <paramref name="deltaPct"/> &gt;= 0、无权益类明细或无固收类明细时原样返回。
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<RiskModelSleeve> Apply(
        System.Collections.Generic.IReadOnlyList<RiskModelSleeve> sleeves,
        decimal deltaPct)
    {
        // A zero or positive delta returns the same list instance, not a copy.
        if (sleeves.Count == 0 || deltaPct >= 0m) return sleeves;

        var equityTotal = sleeves.Where(s => IsEquityRole(s.Role)).Sum(s => s.TargetPct);
        if (equityTotal <= 0m) return sleeves;

        // Clamps the cut so equity cannot go below zero. With equityTotal 20 and deltaPct -25,
        // actualDelta becomes -20 and factor becomes 0, so every equity sleeve drops to 0.
        var actualDelta = System.Math.Max(deltaPct, -equityTotal);
        // With equity sleeves of 40 and 20 and deltaPct -25, factor is 35/60. The sleeves round to
        // 23.33 and 11.67, the reduced total is 35.00, and the residual is 25.00.
        var factor = (equityTotal + actualDelta) / equityTotal;

        var working = sleeves.Select(s =>
        {
            if (!IsEquityRole(s.Role)) return s;
            // Each sleeve is rounded to 2 decimals, so the sum of equity sleeves can differ from
            // equityTotal + actualDelta by a few cents.
            var reduced = System.Math.Round(s.TargetPct * factor, 2, System.MidpointRounding.AwayFromZero);
            return s with { TargetPct = reduced };
        }).ToList();

        var reducedEquityTotal = working.Where(s => IsEquityRole(s.Role)).Sum(s => s.TargetPct);
        // The residual is measured from the rounded values, so any cents lost to rounding also go
        // into the fixed-income sleeve.
        var residual = equityTotal - reducedEquityTotal;

        // The fixed-income check runs after the equity sleeves are reduced. If no fixed-income
        // sleeve exists, that work is discarded and the original list is returned.
        var fixedIdx = working.FindIndex(s => IsFixedIncomeRole(s.Role));
        if (fixedIdx < 0)
        {
            // 无固收类明细可承接差额：原样返回，不做折算。
            return sleeves;
        }
        // Only this one element is replaced with a new record. The input list and its items are
        // left as they were.
        working[fixedIdx] = working[fixedIdx] with
        {
            TargetPct = System.Math.Round(working[fixedIdx].TargetPct + residual, 2, System.MidpointRounding.AwayFromZero),
        };
        return working;
    }

    /// <summary>
    /// A dash stands in for a blank value so the not-triggered text never shows an empty field.
    /// </summary>
    private static string Describe(string raw) => string.IsNullOrWhiteSpace(raw) ? "—" : raw;
}
