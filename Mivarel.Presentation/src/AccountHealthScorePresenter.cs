/*
 * Computes an account health score out of 100 and a grade from one AccountHealthScoreInput. Build
 * starts at BaseScore and runs nine independent checks in a fixed order: missing statistics,
 * drawdown, volatility, top-holding share, HHI, profile drift, alert count, warning count and
 * data-gap count. Each check that fires adds its capped amount to a running total and appends a
 * HealthScoreDeduction with a formatted reason. The result is clamped to 0–100, mapped to a grade,
 * and then adjusted for alerts and missing statistics. The deduction list keeps the order of the
 * checks.
 */
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 账户健康度百分制评分（纯逻辑；满分 100，阈值与扣分可单测）。
/// </summary>
public static class AccountHealthScorePresenter
{
    public const int BaseScore = 100;

    /// <summary>
    /// Each threshold is the value at which deductions begin. A metric equal to its threshold costs
    /// nothing, because every check uses a strict greater-than.
    /// </summary>
    private const decimal DrawdownThreshold = 15m;
    private const decimal VolatilityThreshold = 20m;
    private const decimal ConcentrationThreshold = 25m;
    private const decimal HhiThreshold = 0.25m;
    private const decimal DriftThreshold = 10m;

    public static AccountHealthScore Build(AccountHealthScoreInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        // The capacity of 9 allows one entry per check.
        var deductions = new List<HealthScoreDeduction>(9);
        var totalDeduction = 0m;

        if (!input.HasStats)
        {
            // The clamp bounds equal the value, so missing statistics always cost exactly 60
            // points.
            var deductAmount = Math.Clamp(60m, 0, 60);
            totalDeduction += deductAmount;
            deductions.Add(new HealthScoreDeduction("NoStats", "缺少统计数据", deductAmount,
                FormattableString.Invariant($"账户暂无统计数据，无法计算健康度，扣 {deductAmount:F1} 分")));
        }

        // The property pattern skips this check when the drawdown is null, and binds the value
        // only when it is above 15. The other metric checks follow the same pattern.
        if (input.MaxDrawdownPct is > DrawdownThreshold and var dd)
        {
            // A drawdown above 100 is treated as 100 in both the deduction and the message.
            var capped = Math.Min(dd, 100m);
            // The deduction is linear, 20 points per 25pp over the threshold, capped at 20. For
            // example, dd=30 gives (30-15)/25*20=12, and any dd of 40 or more gives the full 20.
            var deduction = Math.Clamp((capped - DrawdownThreshold) / 25m * 20m, 0, 20);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("Drawdown", "最大回撤", deduction,
                    FormattableString.Invariant(
                        $"基金组合最大回撤 {capped:F2}%，超出 15% 阈值 {capped - DrawdownThreshold:F2}pp，扣 {deduction:F1} 分")));
            }
        }

        if (input.AnnualizedVolatilityPct is > VolatilityThreshold and var vol)
        {
            // The deduction is 12 points per 40pp over 20%, capped at 12. For example, vol=40
            // gives 20/40*12=6.
            var deduction = Math.Clamp((vol - VolatilityThreshold) / 40m * 12m, 0, 12);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("Volatility", "年化波动率", deduction,
                    FormattableString.Invariant(
                        $"年化波动率 {vol:F2}%，超出 20% 阈值 {vol - VolatilityThreshold:F2}pp，扣 {deduction:F1} 分")));
            }
        }

        if (input.Top1PctOfWealth is > ConcentrationThreshold and var top1)
        {
            // The deduction is 15 points per 25pp over 25%. For example, top1=35 gives 10/25*15=6,
            // and 50 or more gives the full 15.
            var deduction = Math.Clamp((top1 - ConcentrationThreshold) / 25m * 15m, 0, 15);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("Concentration", "第一持仓集中度", deduction,
                    FormattableString.Invariant(
                        $"第一大持仓占财富 {top1:F2}%，超出 25% 阈值 {top1 - ConcentrationThreshold:F2}pp，扣 {deduction:F1} 分")));
            }
        }

        if (input.Hhi is > HhiThreshold and var hhi)
        {
            // HHI is on a 0–1 scale, and the deduction is 10 points per 0.35 over 0.25. For
            // example, hhi=0.39 gives 0.14/0.35*10=4.
            var deduction = Math.Clamp((hhi - HhiThreshold) / 0.35m * 10m, 0, 10);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("Hhi", "持仓集中度 HHI", deduction,
                    FormattableString.Invariant(
                        $"持仓 HHI {hhi:F3}，超出 0.25 阈值 {hhi - HhiThreshold:F3}，扣 {deduction:F1} 分")));
            }
        }

        if (input.ProfileDriftPct is > DriftThreshold and var drift)
        {
            // The deduction is 15 points per 20pp of drift over 10pp. For example, drift=18 gives
            // 8/20*15=6.
            var deduction = Math.Clamp((drift - DriftThreshold) / 20m * 15m, 0, 15);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("ProfileDrift", "风险画像偏离", deduction,
                    FormattableString.Invariant(
                        $"风险画像偏离 {drift:F2} 个百分点，超出 10pp 阈值 {drift - DriftThreshold:F2}pp，扣 {deduction:F1} 分")));
            }
        }

        if (input.AlertCount > 0)
        {
            // Each alert costs 6 points, capped at 24. For example, 3 alerts cost 18, and 5 alerts
            // give 30, which is capped to 24.
            var deduction = Math.Clamp(input.AlertCount * 6m, 0, 24);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("AlertCount", "风险告警", deduction,
                    FormattableString.Invariant($"存在 {input.AlertCount} 条风险告警，扣 {deduction:F1} 分")));
            }
        }

        if (input.WarnCount > 0)
        {
            var deduction = Math.Clamp(input.WarnCount * 3m, 0, 15);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("WarnCount", "风险提示", deduction,
                    FormattableString.Invariant($"存在 {input.WarnCount} 条风险提示，扣 {deduction:F1} 分")));
            }
        }

        if (input.DataGapCount > 0)
        {
            var deduction = Math.Clamp(input.DataGapCount * 2m, 0, 10);
            if (deduction > 0)
            {
                totalDeduction += deduction;
                deductions.Add(new HealthScoreDeduction("DataGapCount", "数据缺口", deduction,
                    FormattableString.Invariant($"存在 {input.DataGapCount} 处数据缺口，扣 {deduction:F1} 分")));
            }
        }

        // The caps add up to 181, so rawScore can be negative; the clamp below floors it at 0.
        var rawScore = BaseScore - totalDeduction;
        // The cast truncates toward zero. For example, 100-12.5=87.5 becomes 87.
        var score = (int)Math.Clamp(rawScore, 0, BaseScore);

        // A score of 80 or more is Healthy, 60–79 is Watch, and below 60 is Risk.
        var grade = score >= 80
            ? AccountHealthGrade.Healthy
            : score >= 60
                ? AccountHealthGrade.Watch
                : AccountHealthGrade.Risk;

        // Any alert moves a Healthy grade down to Watch, whatever the score.
        if (input.AlertCount > 0 && grade == AccountHealthGrade.Healthy)
        {
            grade = AccountHealthGrade.Watch;
        }

        // Without statistics the grade is always Risk, whatever the other inputs contributed.
        if (!input.HasStats)
        {
            grade = AccountHealthGrade.Risk;
        }

        return new AccountHealthScore(score, grade, deductions.AsReadOnly());
    }
}
