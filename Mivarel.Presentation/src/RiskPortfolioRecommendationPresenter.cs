/*
 * Turns a client risk tolerance into a portfolio recommendation. It sets target bands and builds
 * model sleeves: cash, fixed income and, for Balanced and Aggressive, an equity basket drawn from
 * a fund pool. Optionally it cuts equity through the trend de-risk policy. It then compares the
 * account's current allocation with the targets and returns an ordered list of adjustment advice.
 * Build is the entry point; it calls ResolveTarget, ResolveModelSleeves and MergeSampleFunds, then
 * derives alternates, weighted metrics and a backtest lookup from the final sleeves.
 * MergeSampleFunds fills the unmapped-board list that Build reads later, so it must run before the
 * sector-tilt step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.Accounts;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>组合与个股建议文案。</summary>
public static class RiskPortfolioRecommendationPresenter
{
    /// <summary>每种权益风格从示例池选取的基金数；池中不足时以占位行提示候选池不足。</summary>
    public const int EquityPerStyle = 3;

    /// <summary>
    /// Maps each of the three named tolerances to its label; any other value, including
    /// Unspecified, falls to the unset label.
    /// </summary>
    public static string ToDisplayName(this ClientRiskTolerance risk) =>
        risk switch
        {
            ClientRiskTolerance.Conservative => RiskPortfolioRecommendationCopyPresenter.RiskConservative,
            ClientRiskTolerance.Balanced => RiskPortfolioRecommendationCopyPresenter.RiskSteady,
            ClientRiskTolerance.Aggressive => RiskPortfolioRecommendationCopyPresenter.RiskAggressive,
            _ => RiskPortfolioRecommendationCopyPresenter.RiskUnset,
        };

    /// <summary>解析风险类型文本。</summary>
    public static ClientRiskTolerance Parse(string? text) => RiskToleranceKeys.Parse(text);

    /// <summary>风险类型对应的稳定键。</summary>
    public static string ToRiskLevelKey(ClientRiskTolerance risk) => RiskToleranceKeys.ToKey(risk);

    /// <summary>按风险类型给出权益、债基+现金区间与 QDII 上限。</summary>
    public static RiskPortfolioTarget ResolveTarget(ClientRiskTolerance risk) =>
        risk switch
        {
            ClientRiskTolerance.Conservative => new RiskPortfolioTarget(
                risk,
                0m,
                20m,
                80m,
                100m,
                0m,
                RiskPortfolioRecommendationCopyPresenter.SummaryConservative),
            ClientRiskTolerance.Balanced => new RiskPortfolioTarget(
                risk,
                30m,
                60m,
                40m,
                70m,
                15m,
                RiskPortfolioRecommendationCopyPresenter.SummarySteady),
            ClientRiskTolerance.Aggressive => new RiskPortfolioTarget(
                risk,
                60m,
                100m,
                0m,
                40m,
                40m,
                RiskPortfolioRecommendationCopyPresenter.SummaryAggressive),
            _ => new RiskPortfolioTarget(
                risk,
                20m,
                70m,
                10m,
                50m,
                0m,
                RiskPortfolioRecommendationCopyPresenter.NeedRiskType)
        };

    /// <summary>
    /// Conservative gets three sleeves of 40/40/20 with no equity. Balanced is 15 cash, 35 fixed
    /// and 50 equity spread over six slots. Aggressive is 5 cash, 40 broad index and 55 equity over
    /// six slots. Each mix totals 100. Any other tolerance gets an empty list, so BuildMetrics
    /// returns null and ResolveSampleFunds is empty for it.
    /// </summary>
    public static IReadOnlyList<RiskModelSleeve> ResolveModelSleeves(ClientRiskTolerance risk) =>
        risk switch
        {
            ClientRiskTolerance.Conservative =>
            [
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleMoneyBase, 40m, "000198", RiskPortfolioRecommendationCopyPresenter.SampleTianhongYuebao),
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleRateBond, 40m, "003376", RiskPortfolioRecommendationCopyPresenter.SampleGfCgb710),
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleCreditEnhance, 20m, "110017", RiskPortfolioRecommendationCopyPresenter.SampleEfundEnhanceBond)
            ],
            ClientRiskTolerance.Balanced => BuildSleeves(
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleMoney, 15m, "000198", RiskPortfolioRecommendationCopyPresenter.SampleTianhongYuebao),
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleFixedPlus, 35m, "110027", RiskPortfolioRecommendationCopyPresenter.SampleEfundAnxinBond),
                50m),
            ClientRiskTolerance.Aggressive => BuildSleeves(
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleCashBuffer, 5m, "000198", RiskPortfolioRecommendationCopyPresenter.SampleTianhongYuebao),
                new RiskModelSleeve(RiskPortfolioRecommendationCopyPresenter.RoleBroadIndex, 40m, "510300", RiskPortfolioRecommendationCopyPresenter.SampleHuataiHs300),
                55m),
            _ => Array.Empty<RiskModelSleeve>(),
        };

    /// <summary>现金与固收两档之后接六只权益，均分同一权益总比例。</summary>
    private static IReadOnlyList<RiskModelSleeve> BuildSleeves(
        RiskModelSleeve cash,
        RiskModelSleeve fixedIncome,
        decimal equityPct)
    {
        // Cash comes first, fixed income second, then the equity slots in basket order.
        var list = new List<RiskModelSleeve> { cash, fixedIncome };
        list.AddRange(BuildEquityBasket(equityPct));
        return list;
    }

    /// <summary>保守为 0 只权益不调用；稳健/激进用示例池平铺 6 只并均分权益 %。</summary>
    public static IReadOnlyList<RiskModelSleeve> BuildEquityBasket(decimal equityPct)
    {
        // Two styles with EquityPerStyle slots each, so six slots. Changing the constant changes
        // both the slot count and each slot's weight.
        var slots = EquityPerStyle * 2;
        // The splits add up exactly to equityPct in hundredths, so the sleeves keep the same total
        // equity even when the pool runs short.
        var splits = SplitEqually(equityPct, slots);
        var list = new List<RiskModelSleeve>(slots);
        var idx = 0;
        foreach (var (style, role) in new[]
                 {
                     ("mixed", RiskPortfolioRecommendationCopyPresenter.RoleBalancedEquity),
                     ("sector_rotation", RiskPortfolioRecommendationCopyPresenter.RoleRotateEquity),
                 })
        {
            // Take may return fewer than EquityPerStyle funds; the inner loop still runs every
            // slot and consumes its split.
            var picks = ActiveFundPool.Take(style, EquityPerStyle);
            for (var j = 0; j < EquityPerStyle; j++)
            {
                // idx runs 0..5 across both styles, so the first style receives splits[0..2],
                // which carry any extra cents from SplitEqually.
                var pct = splits[idx++];
                if (picks.Count > j)
                {
                    list.Add(new RiskModelSleeve(role, pct, picks[j].FundCode, picks[j].FundName));
                    continue;
                }

                // A placeholder keeps its weight under the code "—". It has no pool match, so
                // BuildMetrics skips it, but it still appears in the backtest fingerprint.
                list.Add(new RiskModelSleeve(role, pct, "—", RiskPortfolioRecommendationCopyPresenter.PoolInsufficient));
            }
        }

        return list;
    }

    /// <summary>
    /// Each share is floored to hundredths, and the lost cents go one each to the front entries.
    /// For 50 over 6: 5000/6 floors to 833, giving 8.33; 8.33×6 = 49.98, so the remainder is 2 and
    /// the result is 8.34, 8.34, then four of 8.33, totalling 50.00. For 55 over 6 the result is
    /// four of 9.17 and two of 9.16.
    /// </summary>
    public static IReadOnlyList<decimal> SplitEqually(decimal totalPct, int count)
    {
        // A zero or negative count returns an empty list instead of dividing by zero.
        if (count <= 0)
        {
            return Array.Empty<decimal>();
        }

        var total = Math.Floor(totalPct * 100m / count) / 100m;
        var parts = Enumerable.Repeat(total, count).ToList();
        // This counts the cents lost to flooring; rounding turns the decimal difference into a
        // whole count.
        var remainder = (int)Math.Round((totalPct - total * count) * 100m, MidpointRounding.AwayFromZero);
        // The i < count bound keeps the index inside parts even if remainder were larger than
        // count.
        for (var i = 0; i < remainder && i < count; i++)
        {
            parts[i] += 0.01m;
        }

        return parts;
    }

    /// <summary>
    /// Yields one sample per model sleeve, in the same order, with the sleeve role as the third
    /// field; placeholder slots come through too.
    /// </summary>
    public static IReadOnlyList<RiskPortfolioSampleFund> ResolveSampleFunds(ClientRiskTolerance risk) =>
        ResolveModelSleeves(risk)
            .Select(s => new RiskPortfolioSampleFund(s.FundCode, s.FundName, s.Role))
            .ToArray();

    /// <summary>
    /// Only risk is required. With every other argument null, the result holds the target, the
    /// sleeves and a single adjustment: set profile when risk is Unspecified, otherwise an open
    /// plan.
    /// </summary>
    public static RiskPortfolioRecommendation Build(
        ClientRiskTolerance risk,
        LegacyAccountOverviewStats? stats,
        MarketEmaConclusionSnapshot? ema = null,
        PolicyNewsSnapshot? policyNews = null,
        bool enableTrendDeRisk = false,
        AccountAllocationSnapshot? allocation = null)
    {
        var target = ResolveTarget(risk);
        var sleeves = ResolveModelSleeves(risk);
        // The trend is always evaluated and stored in TrendDeRisk, even when de-risking is off or
        // not applied.
        var trend = TrendDeRiskPolicy.Evaluate(ema, TrendDeRiskPolicy.DefaultEquityDeltaPct);
        // De-risking needs the flag, a non-Conservative tolerance (Conservative sleeves hold no
        // equity) and a DeRisk state.
        var applyTrend = enableTrendDeRisk &&
                         risk != ClientRiskTolerance.Conservative &&
                         trend.State == TrendDeRiskState.DeRisk;
        // Only the sleeves change. Target bands and sample funds still come from the unadjusted
        // tolerance, while metrics, alternates and the backtest use finalSleeves.
        var finalSleeves = applyTrend
            ? TrendDeRiskPolicy.Apply(sleeves, trend.EquityDeltaPct)
            : sleeves;
        // MergeSampleFunds fills this list, and the sector-tilt step below reads it, so this call
        // must stay ahead of that step.
        var unmappedEmaBoards = new List<string>();
        var sampleFunds = MergeSampleFunds(ResolveSampleFunds(risk), risk, ema, policyNews, unmappedEmaBoards);
        decimal currentCashPct;
        decimal currentFixedCashPct;
        decimal currentEquityPct;
        decimal currentEquityMinPct;
        decimal currentEquityMaxPct;
        currentCashPct = 0m;
        currentFixedCashPct = 0m;
        currentEquityPct = 0m;
        currentEquityMinPct = 0m;
        currentEquityMaxPct = 0m;
        // The allocation snapshot wins over stats; stats only supplies a cash share when
        // allocation is null, and the equity figures then stay 0.
        if (allocation is not null)
        {
            // Cash share is a percentage to two decimals, e.g. 25,000 of 200,000 gives 12.50. Zero
            // or negative total wealth yields 0 instead of dividing.
            currentCashPct = allocation.TotalWealth <= 0m
                ? 0m
                : Math.Round(
                    allocation.CashMarketValue * 100m / allocation.TotalWealth,
                    2,
                    MidpointRounding.AwayFromZero);
            // The fixed-income+cash and equity current values are midpoints of the snapshot's
            // min/max range; e.g. equity 40–60 gives 50.00.
            currentFixedCashPct = Math.Round(
                (allocation.FixedIncomeCashMinPct + allocation.FixedIncomeCashMaxPct) / 2m,
                2,
                MidpointRounding.AwayFromZero);
            currentEquityMinPct = allocation.EquityMinPct;
            currentEquityMaxPct = allocation.EquityMaxPct;
            currentEquityPct = Math.Round(
                (currentEquityMinPct + currentEquityMaxPct) / 2m,
                2,
                MidpointRounding.AwayFromZero);
        }
        else if (stats is not null && stats.TotalAsset > 0m)
        {
            currentCashPct = Math.Round(
                stats.CashBalance * 100m / stats.TotalAsset,
                2,
                MidpointRounding.AwayFromZero);
        }

        // Advice order: a profile, open or data-gap line first, then equity, then fixed+cash, then
        // QDII, then sector tilt, news and trend.
        var adj = new List<RiskPortfolioAdjustment>();
        // Unspecified skips every account check, including the QDII line, and adds only a request
        // for a risk profile.
        if (risk == ClientRiskTolerance.Unspecified)
        {
            adj.Add(new RiskPortfolioAdjustment(
                RiskPortfolioRecommendationCopyPresenter.ActionSetProfile,
                RiskPortfolioRecommendationCopyPresenter.NeedClientRisk));
        }
        else if (stats is null || stats.TotalAsset <= 0m)
        {
            // With no assets there is nothing to compare, so a single open-plan line describes the
            // target.
            adj.Add(new RiskPortfolioAdjustment(
                RiskPortfolioRecommendationCopyPresenter.ActionOpen,
                RiskPortfolioRecommendationCopyPresenter.FormatOpenPlan(ToDisplayName(risk), target)));
        }
        else
        {
            // Classification counts as ready only with an allocation snapshot covering at least
            // 90%. Below that, only the data-gap line and the QDII line appear, and the band
            // checks are skipped.
            var classificationReady = allocation is not null && allocation.ClassificationCoveragePct >= 90m;
            if (!classificationReady)
            {
                adj.Add(new RiskPortfolioAdjustment(
                    RiskPortfolioRecommendationCopyPresenter.ActionDataGap,
                    RiskPortfolioRecommendationCopyPresenter.FormatCoverageLow(
                        allocation?.ClassificationCoveragePct ?? 0m)));
            }

            if (classificationReady)
            {
                // The tolerance is 5 points. For Balanced (max 60), a current minimum of 66
                // triggers a cut but 65 does not; against min 30, a current maximum of 24 triggers
                // an add but 25 does not.
                var equityTolerance = 5m;
                // The current range is judged too high only when even its minimum lies above the
                // band plus tolerance; too low mirrors this with its maximum.
                if (currentEquityMinPct > target.EquityMaxPct + equityTolerance)
                {
                    adj.Add(new RiskPortfolioAdjustment(
                        RiskPortfolioRecommendationCopyPresenter.ActionCutRisk,
                        RiskPortfolioRecommendationCopyPresenter.FormatEquityAbove(
                            currentEquityMinPct,
                            target.EquityMaxPct)));
                }
                else if (currentEquityMaxPct < target.EquityMinPct - equityTolerance)
                {
                    adj.Add(new RiskPortfolioAdjustment(
                        RiskPortfolioRecommendationCopyPresenter.ActionAddRisk,
                        RiskPortfolioRecommendationCopyPresenter.FormatEquityBelow(
                            currentEquityMaxPct,
                            target.EquityMinPct)));
                }
                else
                {
                    // Inside the band, a current range wider than 30 points is reported as
                    // unresolved rather than in band; both cases use the rebalance action.
                    var intervalWidth = currentEquityMaxPct - currentEquityMinPct;
                    if (intervalWidth > 30m)
                    {
                        adj.Add(new RiskPortfolioAdjustment(
                            RiskPortfolioRecommendationCopyPresenter.ActionRebalance,
                            RiskPortfolioRecommendationCopyPresenter.FormatEquityRangeUnresolved(
                                currentEquityMinPct,
                                currentEquityMaxPct)));
                    }
                    else
                    {
                        adj.Add(new RiskPortfolioAdjustment(
                            RiskPortfolioRecommendationCopyPresenter.ActionRebalance,
                            RiskPortfolioRecommendationCopyPresenter.FormatEquityInBand(
                                target.EquityMinPct,
                                target.EquityMaxPct)));
                    }
                }
            }

            if (classificationReady)
            {
                // allocation is non-null here because classificationReady requires it. This check
                // has no tolerance and adds nothing whenever the current range overlaps the target
                // band.
                if (allocation!.FixedIncomeCashMaxPct < target.FixedCashMinPct)
                {
                    adj.Add(new RiskPortfolioAdjustment(
                        RiskPortfolioRecommendationCopyPresenter.ActionAddFixed,
                        RiskPortfolioRecommendationCopyPresenter.FormatCashBelow(
                            allocation.FixedIncomeCashMaxPct,
                            target.FixedCashMinPct)));
                }
                else if (allocation.FixedIncomeCashMinPct > target.FixedCashMaxPct)
                {
                    adj.Add(new RiskPortfolioAdjustment(
                        RiskPortfolioRecommendationCopyPresenter.ActionCutFixed,
                        RiskPortfolioRecommendationCopyPresenter.FormatCashAbove(
                            allocation.FixedIncomeCashMinPct,
                            target.FixedCashMaxPct)));
                }
            }

            // Any tolerance with assets gets a QDII line; a cap of zero or below (Conservative)
            // uses the avoid wording instead of a cap.
            adj.Add(new RiskPortfolioAdjustment(
                RiskPortfolioRecommendationCopyPresenter.ActionQdiiCap,
                target.QdiiCapPct <= 0m
                    ? RiskPortfolioRecommendationCopyPresenter.FormatQdiiAvoid(
                        ToDisplayName(risk),
                        target.QdiiCapPct)
                    : RiskPortfolioRecommendationCopyPresenter.FormatQdiiCap(
                        ToDisplayName(risk),
                        target.QdiiCapPct)));
        }

        // Sector tilt does not depend on account state. It needs a found EMA snapshot with bullish
        // boards and a non-Conservative tolerance, and it looks at the top three boards.
        if (ema is { Found: true } && ema.BullishTop.Count > 0 &&
            risk != ClientRiskTolerance.Conservative)
        {
            var mapped = new List<string>();
            foreach (var b in ema.BullishTop.Take(3))
            {
                // Boards without a mapping are dropped here; MergeSampleFunds has already recorded
                // their names in unmappedEmaBoards.
                if (!EmaBoardMivarelMap.TryResolve(b.Code, b.Name, out var mivarel))
                {
                    continue;
                }

                mapped.Add($"{b.Name}（{mivarel.FundCode} {mivarel.FundName}）");
            }

            string sector;
            if (mapped.Count > 0)
            {
                sector = RiskPortfolioRecommendationCopyPresenter.FormatEmaMapped(mapped, ToDisplayName(risk));
            }
            else
            {
                // When no board maps, up to four board names are listed, one more than the mapping
                // step reads.
                sector = RiskPortfolioRecommendationCopyPresenter.FormatEmaUnmappedNames(
                    ema.BullishTop.Take(4).Select(static b => b.Name));
            }

            // The unmapped suffix is added only next to mapped boards. Distinct with ordinal
            // comparison removes repeated names.
            if (mapped.Count > 0 && unmappedEmaBoards.Count > 0)
            {
                sector += RiskPortfolioRecommendationCopyPresenter.FormatEmaUnmappedSuffix(
                    unmappedEmaBoards.Distinct(StringComparer.Ordinal));
            }

            adj.Add(new RiskPortfolioAdjustment(RiskPortfolioRecommendationCopyPresenter.ActionSectorTilt, sector));
        }

        if (policyNews is { Found: true } && policyNews.Themes.Count > 0)
        {
            // Up to three theme names are joined with the ideographic-comma separator.
            var concepts = string.Join(
                RiskPortfolioRecommendationCopyPresenter.SepIdeographicComma,
                policyNews.Themes.Take(3).Select(static t => t.Name));
            // An ordinal substring match of the EMA regime against the deep-drop or down marker
            // switches the news line to the caution action and wording.
            var weakTechNews = ema is { Found: true } &&
                               (ema.Regime.Contains(RiskPortfolioRecommendationCopyPresenter.RegimeDeepDrop, StringComparison.Ordinal) ||
                                ema.Regime.Contains(RiskPortfolioRecommendationCopyPresenter.RegimeDown, StringComparison.Ordinal));
            adj.Add(new RiskPortfolioAdjustment(
                weakTechNews
                    ? RiskPortfolioRecommendationCopyPresenter.ActionNewsCaution
                    : RiskPortfolioRecommendationCopyPresenter.ActionPolicyTheme,
                weakTechNews
                    ? RiskPortfolioRecommendationCopyPresenter.FormatNewsWeakTech(concepts)
                    : RiskPortfolioRecommendationCopyPresenter.FormatNewsThemes(policyNews.Days, concepts)));
        }

        if (applyTrend)
        {
            adj.Add(new RiskPortfolioAdjustment(
                RiskPortfolioRecommendationCopyPresenter.ActionTrendDeRisk,
                RiskPortfolioRecommendationCopyPresenter.FormatTrendDeRisk(
                    trend.Reason,
                    Math.Abs(trend.EquityDeltaPct))));
        }

        return new RiskPortfolioRecommendation(
            risk,
            ToDisplayName(risk),
            target,
            finalSleeves,
            sampleFunds,
            currentCashPct,
            currentEquityPct,
            adj)
        {
            Alternates = ResolveAlternates(risk, finalSleeves),
            Metrics = BuildMetrics(finalSleeves),
            Backtest = ResolveBacktest(risk, finalSleeves),
            TrendDeRisk = trend,
            CurrentFixedCashPct = currentFixedCashPct,
            CurrentEquityMinPct = currentEquityMinPct,
            CurrentEquityMaxPct = currentEquityMaxPct
        };
    }

    /// <summary>
    /// The lookup is keyed by tolerance and weights, so shifted weights, such as after de-risking,
    /// give a different fingerprint and may find no snapshot.
    /// </summary>
    private static RiskPortfolioBacktest? ResolveBacktest(
        ClientRiskTolerance risk,
        IReadOnlyList<RiskModelSleeve> sleeves)
    {
        return RiskPortfolioBacktestSnapshot.ForFingerprint(risk, BacktestFingerprint(sleeves));
    }

    /// <summary>按「基金代码:权重（0..1）」排序拼接的组合指纹。</summary>
    public static string BacktestFingerprint(IEnumerable<RiskModelSleeve> sleeves) =>
        string.Join(
            "|",
            sleeves
                .Select(s => s.FundCode + ":" + (s.TargetPct / 100m).ToString("0.0000", CultureInfo.InvariantCulture))
                .OrderBy(static x => x, StringComparer.Ordinal));

    /// <summary>
    /// Conservative gets no alternates. The others get at most one fund per style, picked from the
    /// pool with argument 3.
    /// </summary>
    private static IReadOnlyList<RiskPortfolioSampleFund> ResolveAlternates(
        ClientRiskTolerance risk,
        IReadOnlyList<RiskModelSleeve> sleeves)
    {
        if (risk == ClientRiskTolerance.Conservative)
        {
            return Array.Empty<RiskPortfolioSampleFund>();
        }

        // Seeding the set with sleeve codes (case-insensitive) stops an alternate from repeating a
        // model fund. used.Add also keeps the two alternates from sharing a code.
        var used = new HashSet<string>(sleeves.Select(static s => s.FundCode), StringComparer.OrdinalIgnoreCase);
        var alts = new List<RiskPortfolioSampleFund>();
        foreach (var (style, role) in new[]
                 {
                     ("mixed", RiskPortfolioRecommendationCopyPresenter.RoleBalancedAlt),
                     ("sector_rotation", RiskPortfolioRecommendationCopyPresenter.RoleRotateAlt),
                 })
        {
            var alt = ActiveFundPool.Pick(style, 3);
            if (alt is not null && used.Add(alt.FundCode))
            {
                alts.Add(new RiskPortfolioSampleFund(alt.FundCode, alt.FundName, role));
            }
        }

        return alts;
    }

    /// <summary>
    /// Computes averages of the pool's 3-year figures weighted by TargetPct, over the sleeves found
    /// in the pool only. denom is the covered weight: sleeves of 30 and 20 with CAGR 0.10 and 0.05
    /// give (3+1)/50 = 0.08, with coverage 50.
    /// </summary>
    private static RiskPortfolioMetrics? BuildMetrics(IReadOnlyList<RiskModelSleeve> sleeves)
    {
        var denom = 0m;
        var w3 = 0m;
        var c3 = 0m;
        var d3 = 0m;
        foreach (var sleeve in sleeves)
        {
            // A linear search per sleeve that takes the first case-insensitive code match;
            // placeholders and codes outside the pool do not match.
            var fund = ActiveFundPool.All.FirstOrDefault(x =>
                string.Equals(x.FundCode, sleeve.FundCode, StringComparison.OrdinalIgnoreCase));
            if (fund is null)
            {
                continue;
            }

            denom += sleeve.TargetPct;
            w3 += fund.Pct3y * sleeve.TargetPct;
            c3 += fund.Cagr3y * sleeve.TargetPct;
            d3 += fund.MaxDd3y * sleeve.TargetPct;
        }

        // Returns null when no sleeve is covered, for example for an Unspecified tolerance with no
        // sleeves.
        if (denom <= 0m)
        {
            return null;
        }

        return new RiskPortfolioMetrics(
            Math.Round(denom, 2, MidpointRounding.AwayFromZero),
            Math.Round(w3 / denom, 4, MidpointRounding.AwayFromZero),
            Math.Round(c3 / denom, 4, MidpointRounding.AwayFromZero),
            Math.Round(d3 / denom, 4, MidpointRounding.AwayFromZero));
    }

    /// <summary>
    /// Lists news-theme funds first (up to four themes × two codes), then mapped EMA boards, then
    /// the baseline. Codes are deduplicated by trimmed code, ignoring case, and the first entry
    /// keeps its role. Conservative returns the baseline without touching unmappedEmaBoards.
    /// </summary>
    private static IReadOnlyList<RiskPortfolioSampleFund> MergeSampleFunds(
        IReadOnlyList<RiskPortfolioSampleFund> baseline,
        ClientRiskTolerance risk,
        MarketEmaConclusionSnapshot? ema,
        PolicyNewsSnapshot? policyNews,
        ICollection<string> unmappedEmaBoards)
    {
        if (risk == ClientRiskTolerance.Conservative)
        {
            return baseline;
        }

        var merged = new List<RiskPortfolioSampleFund>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        void Add(string code, string name, string role)
        {
            // Blank codes are skipped; seen.Add fails for a repeated code, so a later duplicate is
            // ignored.
            if (string.IsNullOrWhiteSpace(code) || !seen.Add(code.Trim()))
            {
                return;
            }

            merged.Add(new RiskPortfolioSampleFund(code.Trim(), name, role));
        }

        if (policyNews is { Found: true })
        {
            foreach (var theme in policyNews.Themes.Take(4))
            {
                foreach (var code in theme.SampleFunds.Take(2))
                {
                    // A theme's sample codes carry the theme name in place of a fund name.
                    Add(code, theme.Name, RiskPortfolioRecommendationCopyPresenter.RoleNewsTheme);
                }
            }
        }

        if (ema is { Found: true })
        {
            foreach (var b in ema.BullishTop.Take(3))
            {
                if (EmaBoardMivarelMap.TryResolve(b.Code, b.Name, out var mivarel))
                {
                    // 板块→标的映射
                    Add(
                        mivarel.FundCode,
                        mivarel.FundName,
                        RiskPortfolioRecommendationCopyPresenter.RoleEmaBoardMivarel);
                }
                else
                {
                    // Unmapped names are appended without deduplication; Build removes repeats
                    // before showing them.
                    unmappedEmaBoards.Add(b.Name);
                }
            }
        }

        foreach (var item in baseline)
        {
            Add(item.FundCode, item.FundName, item.Role);
        }

        // An empty merge can only happen when news and EMA added nothing and every baseline code
        // was blank; the baseline is then returned as is.
        if (!merged.Any())
        {
            return baseline;
        }

        return merged;
    }
}
