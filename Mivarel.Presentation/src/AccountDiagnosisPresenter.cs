/*
 * Turns an account's local statistics, and optionally its allocation, other product holdings and a
 * market EMA snapshot, into an ordered list of diagnosis conclusions. There is one block per
 * dimension, in this order: asset structure, concentration, drawdown, risk profile match, other
 * products, missing NAV, rebalance and market. Each block picks Ok, Warn or Alert by comparing
 * values against the thresholds declared below, then attaches copy text, related funds and a UI
 * action. Conclusions built through DataGapConclusion are flagged as data gaps and are always
 * Warn, and OverallSeverity leaves them out when it rolls the list up into one state. The helpers
 * rank holdings by market value and format numbers with the invariant culture to two decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.Accounts;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>账户诊断结论规则。</summary>
public static class AccountDiagnosisPresenter
{
    // 资产结构
    public const decimal CashLowWarnPct = 5m;

    // 集中度（Top1 与 HHI 为「或」关系）
    public const decimal Top1WarnPct = 25m;
    /// <summary>
    /// Checked with &gt;= against Top1PctOfWealth. Either this threshold or the HHI alert threshold
    /// is enough on its own to raise Alert.
    /// </summary>
    public const decimal Top1AlertPct = 40m;
    /// <summary>
    /// Unlike the percent constants, the HHI thresholds are written as plain fractions, because
    /// they are compared directly with conc.Hhi, which is printed as "0.00".
    /// </summary>
    public const decimal HhiWarn = 0.25m;
    public const decimal HhiAlert = 0.40m;

    // 回撤
    public const decimal MaxDrawdownWarnPct = 15m;
    /// <summary>
    /// Alert is tested before Warn, so a drawdown of 25 or more gives Alert, and a drawdown from 15
    /// up to just under 25 gives Warn.
    /// </summary>
    public const decimal MaxDrawdownAlertPct = 25m;

    /// <summary>
    /// Builds the conclusions in a fixed dimension order. Every optional input degrades gracefully.
    /// A null allocation turns concentration and profile matching into data gaps. A null
    /// otherProducts skips that block. A null ema yields a market data gap. The rebalance block
    /// depends on what AccountRebalancePlanner returns for the given risk and allocation.
    /// </summary>
    public static IReadOnlyList<AccountDiagnosisConclusion> BuildConclusions(
        LegacyAccountOverviewStats? stats,
        ClientRiskTolerance risk = ClientRiskTolerance.Unspecified,
        IReadOnlyList<LegacyOtherProductHolding>? otherProducts = null,
        MarketEmaConclusionSnapshot? ema = null,
        PolicyNewsSnapshot? policyNews = null,
        AccountAllocationSnapshot? allocation = null)
    {
        var list = new List<AccountDiagnosisConclusion>();

        // Without stats, no account dimension can be computed. The result is then exactly two
        // items: a data quality gap and the market conclusion.
        if (stats is null)
        {
            list.Add(DataGapConclusion(
                AccountDiagnosisCopyPresenter.DimDataQuality,
                AccountDiagnosisCopyPresenter.NoLocalStatsTitle,
                AccountDiagnosisCopyPresenter.NoLocalStatsAdvice,
                actionKind: AccountDiagnosisActionKind.RefreshAccount));
            AppendMarketConclusions(list, ema);
            return list;
        }

        // Shares are percentages of TotalAsset, rounded to 2 decimals. When the total is zero or
        // negative they are forced to 0 instead of dividing. Example: cash 3,000, funds 97,000,
        // total 100,000 gives cashPct 3.00 and fundPct 97.00, which lands in the cash-low branch.
        var total = stats.TotalAsset;
        var cashPct = total > 0m ? Round2(stats.CashBalance * 100m / total) : 0m;
        var fundPct = total > 0m ? Round2(stats.FundMarketValue * 100m / total) : 0m;
        var holdingCount = stats.Holdings.Count;

        // 1) 资产结构
        if (total <= 0m)
        {
            // The non-positive total is tested first, so the zero percentages produced above never
            // trigger the cash-low or cash-high rules.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimAssetStructure,
                AccountDiagnosisSeverity.Warn,
                AccountDiagnosisCopyPresenter.TotalAssetEmptyTitle,
                AccountDiagnosisCopyPresenter.TotalAssetEmptyAdvice,
                ActionKind: AccountDiagnosisActionKind.RefreshAccount,
                ActionLabel: "同步账户"));
        }
        else if (cashPct < CashLowWarnPct && fundPct > 90m)
        {
            // Both conditions must hold. With cash at 3% but funds at only 80%, this branch is
            // skipped and the structure is reported as Ok.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimAssetStructure,
                AccountDiagnosisSeverity.Warn,
                AccountDiagnosisCopyPresenter.FormatCashLowTitle(FormatPct(cashPct)),
                AccountDiagnosisCopyPresenter.CashLowAdvice,
                ActionKind: AccountDiagnosisActionKind.ViewPortfolio,
                ActionLabel: "查看组合"));
        }
        else if (cashPct >= 60m)
        {
            // A cash share of 60% or more warns, whatever the fund share is.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimAssetStructure,
                AccountDiagnosisSeverity.Warn,
                AccountDiagnosisCopyPresenter.FormatCashHighTitle(FormatPct(cashPct)),
                AccountDiagnosisCopyPresenter.CashHighAdvice,
                ActionKind: AccountDiagnosisActionKind.ViewPortfolio,
                ActionLabel: "查看组合"));
        }
        else
        {
            // This is the fallback for any positive total that is neither cash-starved nor
            // cash-heavy. It shows both shares in the title.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimAssetStructure,
                AccountDiagnosisSeverity.Ok,
                AccountDiagnosisCopyPresenter.FormatStructureOkTitle(FormatPct(cashPct), FormatPct(fundPct)),
                AccountDiagnosisCopyPresenter.StructureOkAdvice,
                ActionKind: AccountDiagnosisActionKind.ViewDetail,
                ActionLabel: "展开依据"));
        }

        // 2) 集中度（Top1、HHI，取自 AccountAllocation.Concentration）
        if (holdingCount == 0)
        {
            // Having no holdings is a regular Warn, not a data gap, so OverallSeverity does count
            // it.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimConcentration,
                AccountDiagnosisSeverity.Warn,
                AccountDiagnosisCopyPresenter.NoFundHoldingTitle,
                AccountDiagnosisCopyPresenter.NoFundHoldingAdvice,
                ActionKind: AccountDiagnosisActionKind.ViewPortfolio,
                ActionLabel: "查看组合"));
        }
        else if (allocation is null)
        {
            // Holdings exist but there is no allocation snapshot to read the concentration metrics
            // from, so this becomes a data gap rather than a judgement.
            list.Add(DataGapConclusion(
                AccountDiagnosisCopyPresenter.DimConcentration,
                AccountDiagnosisCopyPresenter.ConcentrationNoAllocationTitle,
                AccountDiagnosisCopyPresenter.ConcentrationNoAllocationAdvice,
                actionKind: AccountDiagnosisActionKind.RefreshAccount));
        }
        else
        {
            // The metrics come from allocation.Concentration. The named top funds are computed
            // separately from stats.Holdings, with shares taken against TotalAsset.
            var conc = allocation.Concentration;
            // Takes the three largest holdings by market value, each with its share of total
            // assets.
            var topLine = BuildTopRelatedFunds(stats.Holdings, total, take: 3);
            // If Top1FundCode is blank, the label falls back to the largest holding by market
            // value.
            var top1Label = ResolveFundLabel(stats.Holdings, conc.Top1FundCode);
            var n = conc.EffectiveHoldings.ToString("0.0", CultureInfo.InvariantCulture);
            var topDetail = string.Join("、", topLine.Select(AccountDiagnosisCopyPresenter.FormatFundEvidence));
            // The named advice variant is used when at least one top fund produced evidence text.
            // Otherwise the generic advice carries only the Top5 share and the HHI.
            var adviceConc = string.IsNullOrWhiteSpace(topDetail)
                ? AccountDiagnosisCopyPresenter.FormatConcentrationAdvice(
                    FormatPct(conc.Top5PctOfFund),
                    conc.Hhi.ToString("0.00", CultureInfo.InvariantCulture))
                : AccountDiagnosisCopyPresenter.FormatConcentrationNamedAdvice(
                    topDetail,
                    FormatPct(conc.Top5PctOfFund),
                    conc.Hhi.ToString("0.00", CultureInfo.InvariantCulture));

            // The rule is either-or. Top1 at 30% with HHI 0.42 is Alert because of the HHI. Top1
            // at 45% with HHI 0.10 is Alert because of Top1.
            if (conc.Top1PctOfWealth >= Top1AlertPct || conc.Hhi >= HhiAlert)
            {
                list.Add(new AccountDiagnosisConclusion(
                    AccountDiagnosisCopyPresenter.DimConcentration,
                    AccountDiagnosisSeverity.Alert,
                    AccountDiagnosisCopyPresenter.FormatConcentrationNamedAlertTitle(
                        top1Label,
                        FormatPct(conc.Top1PctOfWealth),
                        n),
                    adviceConc,
                    RelatedFunds: topLine,
                    ActionKind: AccountDiagnosisActionKind.DrillDownFund,
                    ActionPayload: new AccountDiagnosisActionPayload(FundCode: conc.Top1FundCode),
                    ActionLabel: "查看持仓"));
            }
            else if (conc.Top1PctOfWealth >= Top1WarnPct || conc.Hhi >= HhiWarn)
            {
                // This is reached only below both alert thresholds. Example: Top1 at 30% with HHI
                // 0.10 gives Warn.
                list.Add(new AccountDiagnosisConclusion(
                    AccountDiagnosisCopyPresenter.DimConcentration,
                    AccountDiagnosisSeverity.Warn,
                    AccountDiagnosisCopyPresenter.FormatConcentrationNamedWarnTitle(
                        top1Label,
                        FormatPct(conc.Top1PctOfWealth),
                        n),
                    adviceConc,
                    RelatedFunds: topLine,
                    ActionKind: AccountDiagnosisActionKind.DrillDownFund,
                    ActionPayload: new AccountDiagnosisActionPayload(FundCode: conc.Top1FundCode),
                    ActionLabel: "查看持仓"));
            }
            else
            {
                // Ok requires Top1 below 25% and HHI below 0.25. The title uses the raw holding
                // count, not the effective holdings figure.
                list.Add(new AccountDiagnosisConclusion(
                    AccountDiagnosisCopyPresenter.DimConcentration,
                    AccountDiagnosisSeverity.Ok,
                    AccountDiagnosisCopyPresenter.FormatConcentrationOkTitle(holdingCount, FormatPct(conc.Top1PctOfWealth)),
                    AccountDiagnosisCopyPresenter.ConcentrationOkAdvice,
                    ActionKind: AccountDiagnosisActionKind.ViewDetail,
                    ActionLabel: "展开依据"));
            }
        }

        // 3) 回撤
        var drawdownPct = stats.Performance?.FundMaxDrawdownPct
            ?? stats.Performance?.AccountMaxDrawdownPct
            ?? stats.MaxDrawdownPercent;
        // The drawdown is taken from the fund max drawdown first, then the account max drawdown,
        // then stats.MaxDrawdownPercent. A data gap is added only when all three are null.
        if (drawdownPct is null)
        {
            list.Add(DataGapConclusion(
                AccountDiagnosisCopyPresenter.DimReturnRisk,
                AccountDiagnosisCopyPresenter.DrawdownInsufficientTitle,
                AccountDiagnosisCopyPresenter.DrawdownSparseAdvice,
                actionKind: AccountDiagnosisActionKind.RefreshAccount));
        }
        else if (drawdownPct.Value >= MaxDrawdownAlertPct)
        {
            // The marker "equity-sell" goes in the sixth positional slot of the payload, and the
            // other slots stay null.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimReturnRisk,
                AccountDiagnosisSeverity.Alert,
                AccountDiagnosisCopyPresenter.FormatMaxDrawdownTitle(FormatPct(drawdownPct.Value)),
                AccountDiagnosisCopyPresenter.DrawdownAlertAdvice,
                ActionKind: AccountDiagnosisActionKind.ReduceExposure,
                ActionPayload: new AccountDiagnosisActionPayload(null, null, null, null, null, "equity-sell"),
                ActionLabel: "查看调整建议"));
        }
        else if (drawdownPct.Value >= MaxDrawdownWarnPct)
        {
            // Example: an 18.5% drawdown is at least 15 but under 25, so it gives Warn with the
            // same reduce-exposure action.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimReturnRisk,
                AccountDiagnosisSeverity.Warn,
                AccountDiagnosisCopyPresenter.FormatMaxDrawdownTitle(FormatPct(drawdownPct.Value)),
                AccountDiagnosisCopyPresenter.DrawdownWarnAdvice,
                ActionKind: AccountDiagnosisActionKind.ReduceExposure,
                ActionPayload: new AccountDiagnosisActionPayload(null, null, null, null, null, "equity-sell"),
                ActionLabel: "查看调整建议"));
        }
        else
        {
            // Below 15%, the drawdown value is still shown in the title.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimReturnRisk,
                AccountDiagnosisSeverity.Ok,
                AccountDiagnosisCopyPresenter.FormatMaxDrawdownTitle(FormatPct(drawdownPct.Value)),
                AccountDiagnosisCopyPresenter.DrawdownOkAdvice,
                ActionKind: AccountDiagnosisActionKind.ViewDetail,
                ActionLabel: "展开依据"));
        }

        // This is built outside the concentration branch, so the risk block below has the top
        // holdings even when allocation is null. It is an empty array when there are no holdings.
        var holdingSlice = holdingCount > 0
            ? BuildTopRelatedFunds(stats.Holdings, total, take: 3)
            : Array.Empty<AccountDiagnosisRelatedFund>();

        // 4) 风险类型匹配
        if (risk != ClientRiskTolerance.Unspecified && total > 0m)
        {
            // Looks up the target equity range for the chosen risk tolerance. Its bounds are
            // compared below with the account's own equity range.
            var target = RiskPortfolioRecommendationPresenter.ResolveTarget(risk);
            var name = RiskPortfolioRecommendationPresenter.ToDisplayName(risk);
            var majorHoldingsLine = string.Join("、", holdingSlice.Select(AccountDiagnosisCopyPresenter.FormatFundEvidence));

            // Appends the major holdings hint only when at least one holding produced evidence
            // text. With no holdings, the advice stays as it is.
            string AppendMajorHoldings(string advice) =>
                string.IsNullOrWhiteSpace(majorHoldingsLine)
                    ? advice
                    : advice + AccountDiagnosisCopyPresenter.FormatProfileDriftFundHint(majorHoldingsLine);

            // Without an allocation, the account's equity range is unknown, so the match is
            // reported as a gap that lists the largest holdings.
            if (allocation is null)
            {
                list.Add(DataGapConclusion(
                    AccountDiagnosisCopyPresenter.DimProfileDrift,
                    AccountDiagnosisCopyPresenter.RiskClassificationMissingTitle,
                    AppendMajorHoldings(AccountDiagnosisCopyPresenter.RiskClassificationMissingAdvice),
                    holdingSlice,
                    actionKind: AccountDiagnosisActionKind.RefreshAccount));
            }
            else if (allocation.ClassificationCoveragePct < 90m)
            {
                // When classification covers less than 90%, the range is not evaluated and a data
                // gap is reported with the coverage shown instead.
                list.Add(DataGapConclusion(
                    AccountDiagnosisCopyPresenter.DimProfileDrift,
                    AccountDiagnosisCopyPresenter.FormatRiskCoverageLowTitle(FormatPct(allocation.ClassificationCoveragePct)),
                    AppendMajorHoldings(AccountDiagnosisCopyPresenter.RiskCoverageLowAdvice),
                    holdingSlice,
                    actionKind: AccountDiagnosisActionKind.RefreshAccount));
            }
            else
            {
                // The account range [accLo, accHi] is compared with the target range [lo, hi],
                // allowing a 5 point tolerance on either side.
                var lo = target.EquityMinPct;
                var hi = target.EquityMaxPct;
                var accLo = allocation.EquityMinPct;
                var accHi = allocation.EquityMaxPct;
                const decimal tol = 5m;
                // This fires when even the account's lowest equity share is above the target's
                // upper bound plus 5. Example: target 20–40 and account 50–60 gives 50 > 45, which
                // is Alert.
                if (accLo > hi + tol)
                {
                    list.Add(new AccountDiagnosisConclusion(
                        AccountDiagnosisCopyPresenter.DimProfileDrift,
                        AccountDiagnosisSeverity.Alert,
                        AccountDiagnosisCopyPresenter.FormatRiskHighTitle(name),
                        AppendMajorHoldings(AccountDiagnosisCopyPresenter.FormatRiskRangeHighAdvice(
                            FormatPct(accLo),
                            FormatPct(accHi),
                            FormatPct(lo),
                            FormatPct(hi))),
                        RelatedFunds: holdingSlice,
                        ActionKind: AccountDiagnosisActionKind.ChangeRiskProfile,
                        ActionPayload: new AccountDiagnosisActionPayload(TargetRisk: risk),
                        ActionLabel: "设置风险类型"));
                }
                else if (accHi < lo - tol)
                {
                    // This fires when the account's highest equity share is below the target's
                    // lower bound minus 5. Example: target 20–40 and account 5–12 gives 12 < 15,
                    // which is Warn.
                    list.Add(new AccountDiagnosisConclusion(
                        AccountDiagnosisCopyPresenter.DimProfileDrift,
                        AccountDiagnosisSeverity.Warn,
                        AccountDiagnosisCopyPresenter.FormatRiskLowTitle(name),
                        AppendMajorHoldings(AccountDiagnosisCopyPresenter.FormatRiskRangeLowAdvice(
                            FormatPct(accLo),
                            FormatPct(accHi),
                            FormatPct(lo),
                            FormatPct(hi))),
                        RelatedFunds: holdingSlice,
                        ActionKind: AccountDiagnosisActionKind.ChangeRiskProfile,
                        ActionPayload: new AccountDiagnosisActionPayload(TargetRisk: risk),
                        ActionLabel: "设置风险类型"));
                }
                else if (accHi - accLo > 30m)
                {
                    // This is reached only when neither bound is out of range. A spread over 30
                    // points is too wide to judge, so it becomes a data gap that still offers the
                    // change-risk action. Example: 10–45 has a width of 35.
                    list.Add(DataGapConclusion(
                        AccountDiagnosisCopyPresenter.DimProfileDrift,
                        AccountDiagnosisCopyPresenter.FormatRiskRangeTooWideTitle(FormatPct(accLo), FormatPct(accHi)),
                        AppendMajorHoldings(AccountDiagnosisCopyPresenter.RiskRangeTooWideAdvice),
                        holdingSlice,
                        actionKind: AccountDiagnosisActionKind.ChangeRiskProfile,
                        actionPayload: new AccountDiagnosisActionPayload(TargetRisk: risk),
                        actionLabel: "设置风险类型"));
                }
                else
                {
                    // Ok means the ranges sit within tolerance of each other and the account range
                    // is at most 30 points wide. No fund hint is appended here.
                    list.Add(new AccountDiagnosisConclusion(
                        AccountDiagnosisCopyPresenter.DimProfileDrift,
                        AccountDiagnosisSeverity.Ok,
                        AccountDiagnosisCopyPresenter.FormatRiskOkTitle(name),
                        AccountDiagnosisCopyPresenter.FormatRiskRangeOkAdvice(
                            FormatPct(accLo),
                            FormatPct(accHi),
                            FormatPct(lo),
                            FormatPct(hi)),
                        ActionKind: AccountDiagnosisActionKind.ViewDetail,
                        ActionLabel: "展开依据"));
                }
            }
        }
        else
        {
            // This branch covers both an unspecified risk tolerance and a non-positive total
            // asset. In both cases the risk-unset gap is emitted.
            list.Add(DataGapConclusion(
                AccountDiagnosisCopyPresenter.DimProfileDrift,
                AccountDiagnosisCopyPresenter.RiskUnsetTitle,
                AccountDiagnosisCopyPresenter.RiskUnsetAdvice,
                actionKind: AccountDiagnosisActionKind.RefreshAccount));
        }

        // A null list is treated as empty, so the other products block is skipped.
        var others = otherProducts ?? Array.Empty<LegacyOtherProductHolding>();

        // 5) 多产品线
        if (others.Count > 0)
        {
            // Sums all other products, and separately the insurance products, for the title.
            var otherMv = others.Sum(p => p.MarketValue);
            var insureMv = others.Where(p => p.Kind == OtherProductKind.Insurance).Sum(p => p.MarketValue);
            var hasDerivativeRisk = others.Where(p => p.Kind is OtherProductKind.ExchangeTraded or OtherProductKind.Option).Sum(p => p.MarketValue) > 0m;
            // Alert is raised only when exchange-traded or option products hold positive value and
            // the client is Conservative. Every other combination gives Ok.
            var conservative = hasDerivativeRisk && risk == ClientRiskTolerance.Conservative;
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimMultiProduct,
                conservative ? AccountDiagnosisSeverity.Alert : AccountDiagnosisSeverity.Ok,
                AccountDiagnosisCopyPresenter.FormatOtherProductsTitle(FormatMoney(otherMv), FormatMoney(insureMv)),
                conservative ? AccountDiagnosisCopyPresenter.OtherConservativeAdvice : AccountDiagnosisCopyPresenter.OtherOkAdvice,
                ActionKind: conservative ? AccountDiagnosisActionKind.ChangeRiskProfile : AccountDiagnosisActionKind.ViewDetail,
                ActionPayload: conservative ? new AccountDiagnosisActionPayload(TargetRisk: risk) : null,
                ActionLabel: conservative ? "设置风险类型" : "展开依据"));
        }

        if (holdingCount > 0)
        {
            // A unit NAV of zero or below counts as missing, and only funds held in the portfolio
            // are checked.
            if (stats.Holdings.Any(h => h.UnitNav <= 0m))
            {
                // Counts every fund with a missing NAV, but names at most five of them, the
                // largest by market value. Example: with 7 missing, the list shows 5 labels
                // followed by "等2只".
                var missingNavCount = stats.Holdings.Count(h => h.UnitNav <= 0m);
                var slice = BuildMissingNavRelatedFunds(stats.Holdings, total, take: 5);
                var listShort = FormatRelatedFundList(slice, 5, missingNavCount);
                // The fill-NAV payload carries only the fund codes in the slice, so at most five
                // codes, even when more NAVs are missing.
                list.Add(DataGapConclusion(
                    AccountDiagnosisCopyPresenter.DimDataQuality,
                    AccountDiagnosisCopyPresenter.FormatMissingNavNamedTitle(listShort),
                    AccountDiagnosisCopyPresenter.FormatMissingNavNamedAdvice(listShort),
                    slice,
                    actionKind: AccountDiagnosisActionKind.FillMissingNav,
                    actionPayload: new AccountDiagnosisActionPayload(
                        FundCodes: slice.Select(f => f.FundCode).ToList()),
                    actionLabel: "刷新净值"));
            }
        }

        // 6) 再平衡
        var rebalancePlan = AccountRebalancePlanner.Build(risk, allocation);
        // No rebalance conclusion is added when the planner returns null.
        if (rebalancePlan is not null)
        {
            // Any positive buy or sell amount on either the equity side or the fixed/cash side
            // turns the rebalance item into a Warn.
            var hasSuggestion = rebalancePlan.EquityBuyAmount > 0m || rebalancePlan.EquitySellAmount > 0m
                || rebalancePlan.FixedCashBuyAmount > 0m || rebalancePlan.FixedCashSellAmount > 0m;
            // The advice text is left empty. The direction summary in the title carries the whole
            // message.
            list.Add(new AccountDiagnosisConclusion(
                AccountDiagnosisCopyPresenter.DimRebalance,
                hasSuggestion ? AccountDiagnosisSeverity.Warn : AccountDiagnosisSeverity.Ok,
                AccountRebalanceCopyPresenter.FormatDiagnosisDirectionSummary(rebalancePlan),
                string.Empty,
                ActionKind: AccountDiagnosisActionKind.ViewPortfolio,
                ActionPayload: new AccountDiagnosisActionPayload(null, null, null, null, null, "from-diagnosis"),
                ActionLabel: "查看调整建议"));
        }

        // 7) 市场结论
        AppendMarketConclusions(list, ema);

        // The market conclusion is always the last item in the list.
        return list;
    }

    /// <summary>
    /// Adds exactly one market conclusion to the list, either a data gap or a severity derived from
    /// the chart scenario.
    /// </summary>
    private static void AppendMarketConclusions(List<AccountDiagnosisConclusion> list, MarketEmaConclusionSnapshot? ema)
    {
        // A null snapshot and Found == false both land here. The snapshot's own message is used as
        // advice when it is not blank.
        if (ema?.Found != true)
        {
            list.Add(DataGapConclusion(
                AccountDiagnosisCopyPresenter.DimMarket,
                AccountDiagnosisCopyPresenter.MarketNotReadyTitle,
                string.IsNullOrWhiteSpace(ema?.Message) ? AccountDiagnosisCopyPresenter.MarketNotReadyAdvice : ema!.Message!,
                actionKind: AccountDiagnosisActionKind.RefreshAccount));
            // Returns early, so the readout code below only ever sees a snapshot with Found ==
            // true.
            return;
        }

        var readout = MarketTrendBoardPresenter.BuildMarketReadoutStrip(ema);
        // The reader text prefers the year theme summary, then the regime reader, then the raw
        // regime.
        var reader = string.IsNullOrWhiteSpace(ema.YearThemeSummary)
            ? (string.IsNullOrWhiteSpace(ema.RegimeReader) ? ema.Regime : ema.RegimeReader)
            : ema.YearThemeSummary;
        // Lists at most the first five bullish names, in the order given. An empty list uses
        // dedicated copy instead.
        var bullishLine = ema.BullishTop.Count == 0
            ? AccountDiagnosisCopyPresenter.BullishTopEmpty
            : AccountDiagnosisCopyPresenter.FormatBullishTop(ema.BullishTop.Take(5).Select(static b => b.Name));
        var detail = AccountDiagnosisCopyPresenter.FormatMarketDetail(reader, readout.ActionAdvice ?? string.Empty, bullishLine);
        // Only BrokenWatch maps to Alert and only DownChannel maps to Warn. Every other scenario
        // is Ok.
        var severity = readout.Scenario switch
        {
            ChartScenarioKind.BrokenWatch => AccountDiagnosisSeverity.Alert,
            ChartScenarioKind.DownChannel => AccountDiagnosisSeverity.Warn,
            _ => AccountDiagnosisSeverity.Ok,
        };
        list.Add(new AccountDiagnosisConclusion(
            AccountDiagnosisCopyPresenter.DimMarket,
            severity,
            AccountDiagnosisCopyPresenter.FormatMarketTitle(ema.TradeDate, readout.StructureLabel),
            detail,
            ActionKind: AccountDiagnosisActionKind.ViewMarket,
            ActionPayload: new AccountDiagnosisActionPayload(SectionTag: "market"),
            ActionLabel: "看市场"));
    }

    /// <summary>
    /// Collapses a conclusion list into one state. Alert beats Warn, and Warn beats Ok.
    /// </summary>
    public static AccountDiagnosisSeverity OverallSeverity(IReadOnlyList<AccountDiagnosisConclusion> conclusions)
    {
        // An empty list is not treated as healthy and returns Warn.
        if (conclusions.Count == 0) return AccountDiagnosisSeverity.Warn;
        // 数据缺口是范围外补齐项，不应把账户整体判为异常。
        var scored = conclusions.Where(c => !c.IsDataGap).ToList();
        // When every item is a data gap there is nothing to score, so the result is Warn. A list
        // of gaps plus a single Ok item returns Ok.
        if (scored.Count == 0) return AccountDiagnosisSeverity.Warn;
        if (scored.Any(c => c.Severity == AccountDiagnosisSeverity.Alert)) return AccountDiagnosisSeverity.Alert;
        if (scored.Any(c => c.Severity == AccountDiagnosisSeverity.Warn)) return AccountDiagnosisSeverity.Warn;
        return AccountDiagnosisSeverity.Ok;
    }

    /// <summary>数据缺口/报价异常结论。视为范围外补齐项：
    /// 立即状态恒为 Warn（不判异常），且不计入总览结论（<see cref="OverallSeverity"/>）。</summary>
    private static AccountDiagnosisConclusion DataGapConclusion(
        string dimension,
        string title,
        string advice,
        IReadOnlyList<AccountDiagnosisRelatedFund>? relatedFunds = null,
        AccountDiagnosisActionKind actionKind = AccountDiagnosisActionKind.RefreshAccount,
        AccountDiagnosisActionPayload? actionPayload = null,
        string actionLabel = "同步账户") =>
        new(dimension, AccountDiagnosisSeverity.Warn, title, advice,
            IsDataGap: true, relatedFunds,
            actionKind, actionPayload, actionLabel);

    /// <summary>
    /// Returns up to take holdings in descending market value order, each with its share of
    /// totalWealth.
    /// </summary>
    private static IReadOnlyList<AccountDiagnosisRelatedFund> BuildTopRelatedFunds(
        IReadOnlyList<LegacyAccountHoldingSlice> holdings,
        decimal totalWealth,
        int take)
    {
        if (holdings.Count == 0 || take <= 0)
        {
            return Array.Empty<AccountDiagnosisRelatedFund>();
        }

        // With a non-positive total, each fund's share is null rather than a division by zero.
        var denom = totalWealth > 0m ? totalWealth : 0m;
        return holdings
            .OrderByDescending(h => h.MarketValue)
            .Take(take)
            .Select(h => new AccountDiagnosisRelatedFund(
                h.FundCode,
                h.FundName,
                denom > 0m ? Round2(h.MarketValue * 100m / denom) : null))
            .ToList();
    }

    /// <summary>
    /// Keeps only holdings whose NAV is zero or below and ranks them by market value. Take is
    /// raised to at least 1, unlike BuildTopRelatedFunds, which returns empty for take &lt;= 0.
    /// </summary>
    private static IReadOnlyList<AccountDiagnosisRelatedFund> BuildMissingNavRelatedFunds(
        IReadOnlyList<LegacyAccountHoldingSlice> holdings,
        decimal totalWealth,
        int take)
    {
        var denom = totalWealth > 0m ? totalWealth : 0m;
        return holdings
            .Where(h => h.UnitNav <= 0m)
            .OrderByDescending(h => h.MarketValue)
            .Take(Math.Max(take, 1))
            .Select(h => new AccountDiagnosisRelatedFund(
                h.FundCode,
                h.FundName,
                denom > 0m ? Round2(h.MarketValue * 100m / denom) : null))
            .ToList();
    }

    /// <summary>
    /// Looks up the display label for a fund code by trimming it and matching holdings without
    /// regard to case. An unmatched code is still labelled, with a null name.
    /// </summary>
    private static string ResolveFundLabel(IReadOnlyList<LegacyAccountHoldingSlice> holdings, string fundCode)
    {
        var code = (fundCode ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(code))
        {
            // For a blank code, the largest holding is used. If there are no holdings at all, the
            // label is "---".
            var top = holdings.OrderByDescending(h => h.MarketValue).FirstOrDefault();
            return top is null
                ? "---"
                : AccountDiagnosisCopyPresenter.FormatFundLabel(top.FundCode, top.FundName);
        }

        var hit = holdings.FirstOrDefault(h => string.Equals(h.FundCode, code, StringComparison.OrdinalIgnoreCase));
        return AccountDiagnosisCopyPresenter.FormatFundLabel(code, hit?.FundName);
    }

    /// <summary>
    /// Joins up to maxShow fund labels with "、" and appends a count of the remaining funds when
    /// totalCount goes beyond those shown.
    /// </summary>
    private static string FormatRelatedFundList(
        IReadOnlyList<AccountDiagnosisRelatedFund> funds,
        int maxShow,
        int? totalCount = null)
    {
        if (funds.Count == 0)
        {
            return "---";
        }

        var shown = funds
            .Take(maxShow)
            .Select(f => AccountDiagnosisCopyPresenter.FormatFundLabel(f.FundCode, f.FundName));
        var baseLine = string.Join("、", shown);
        // Example: 5 funds in the list, maxShow 5 and totalCount 7 gives 7 - 5 = 2, so the suffix
        // is "等2只". Without totalCount, the list length is used instead.
        var extra = (totalCount ?? funds.Count) - Math.Min(maxShow, funds.Count);
        return extra <= 0 ? baseLine : $"{baseLine}等{extra}只";
    }

    /// <summary>
    /// Midpoint values round away from zero, so 12.345 becomes 12.35 and -12.345 becomes -12.35.
    /// </summary>
    private static decimal Round2(decimal v) =>
        Math.Round(v, 2, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Always prints two decimals with a dot separator, so 3 becomes "3.00%".
    /// </summary>
    private static string FormatPct(decimal v) => v.ToString("0.00", CultureInfo.InvariantCulture) + "%";

    /// <summary>
    /// Uses two decimals with no thousands grouping, so 12345.6 becomes "12345.60".
    /// </summary>
    private static string FormatMoney(decimal v) => v.ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// Splits a yyyymmdd integer by integer division into year, month and day, and pads them as
    /// D4-D2-D2. Anything below 19000101 prints "---". Month and day are not range-checked.
    /// </summary>
    private static string FormatDate(int yyyymmdd)
    {
        if (yyyymmdd < 19000101) return "---";
        var y = yyyymmdd / 10000;
        var m = (yyyymmdd / 100) % 100;
        var d = yyyymmdd % 100;
        return $"{y:D4}-{m:D2}-{d:D2}";
    }
}
