/*
 * Checks the account-diagnosis, health-score, allocation and risk-model presenters against
 * hand-built statistics and allocation snapshots. Diagnosis tests read the conclusion list from
 * BuildConclusions, and the first also rates it with OverallSeverity; health-score tests read
 * value, deductions and grade; the rebalance and portfolio tests start from a ClientRiskTolerance
 * value. No test shares state.
 */
using Mivarel.Application.Accounts;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Health diagnosis and score, allocation and rebalance, risk-model portfolio.
public class AccountsDiagnosisTests
{
    /// <summary>
    /// Minimal stats whose only non-zero figures are the given total, passed in two of the
    /// arguments, with an empty holdings list.
    /// </summary>
    private static LegacyAccountOverviewStats Stats(decimal total) =>
        new("账户一", 20240105, total, 0m, total, 0m, 0m, 0m, 0m, null, []);

    [Fact]
    public void Diagnosis_WithoutStats_GivesDataGapThenMarket()
    {
        // With no stats the list holds exactly a data-gap entry offering an account refresh,
        // followed by the market entry.
        var list = AccountDiagnosisPresenter.BuildConclusions(null);

        Assert.Equal(2, list.Count);
        Assert.Equal(AccountDiagnosisCopyPresenter.NoLocalStatsTitle, list[0].Title);
        Assert.True(list[0].IsDataGap);
        Assert.Equal(AccountDiagnosisActionKind.RefreshAccount, list[0].ActionKind);
        Assert.Equal(AccountDiagnosisCopyPresenter.DimMarket, list[1].Dimension);
        // Data gaps never raise the overall level, and with nothing else to score it stays Warn.
        Assert.Equal(AccountDiagnosisSeverity.Warn, AccountDiagnosisPresenter.OverallSeverity(list));
    }

    [Fact]
    public void Diagnosis_EmptyTotalAsset_IsWarn()
    {
        // A zero total is a real finding, so it is a Warn conclusion rather than a data gap.
        var list = AccountDiagnosisPresenter.BuildConclusions(Stats(0m));

        var first = list[0];
        Assert.Equal(AccountDiagnosisCopyPresenter.TotalAssetEmptyTitle, first.Title);
        Assert.Equal(AccountDiagnosisSeverity.Warn, first.Severity);
        Assert.False(first.IsDataGap);
    }

    [Fact]
    public void Diagnosis_MultiProductTitle_ShowsTheInsuranceSum()
    {
        var others = new LegacyOtherProductHolding[]
        {
            new("p1", OtherProductKind.Insurance, "年金险", 5000m, 5000m),
            new("p2", OtherProductKind.MoneyMarketFund, "货基", 2000m, 2000m),
        };

        // The multi-product title gets the sum of all other products, 5000 + 2000 = 7000, and the
        // insurance part alone, 5000.
        var list = AccountDiagnosisPresenter.BuildConclusions(Stats(100000m), otherProducts: others);

        var multi = Assert.Single(list, c => c.Dimension == AccountDiagnosisCopyPresenter.DimMultiProduct);
        Assert.Equal(AccountDiagnosisCopyPresenter.FormatOtherProductsTitle("7000.00", "5000.00"), multi.Title);
    }

    [Fact]
    public void HealthScore_NoStatsCosts60_DrawdownDeductsLinearly()
    {
        // Missing stats costs 60 points as the only deduction, leaving 40, and 40 grades as Risk.
        var none = AccountHealthScorePresenter.Build(new(null, null, null, null, null, 0, 0, 0, HasStats: false));
        Assert.Equal(40, none.Value);
        Assert.Equal("NoStats", Assert.Single(none.Deductions).Code);
        Assert.Equal(AccountHealthGrade.Risk, none.Grade);

        // A 27.5 % drawdown costs 10 points, and the resulting 90 still grades as Healthy.
        var dd = AccountHealthScorePresenter.Build(new(27.5m, null, null, null, null, 0, 0, 0, HasStats: true));
        Assert.Equal(90, dd.Value);
        Assert.Equal(10m, Assert.Single(dd.Deductions, d => d.Code == "Drawdown").Points);
        Assert.Equal(AccountHealthGrade.Healthy, dd.Grade);
    }

    [Fact]
    public void Allocation_ClassifyAndRebalanceToBandMiddle()
    {
        // A money-market type is classified from its type with no equity allowed; blank type and
        // style leave the fund unclassified.
        var money = AccountRiskClassifier.Classify("货币型", "");
        Assert.Equal(("type-money", 0m), (money.Source, money.EquityMaxRatio));
        var blank = AccountRiskClassifier.Classify("", "");
        Assert.Equal("missing-meta", blank.Source);
        Assert.False(blank.IsClassified);

        var alloc = new AccountAllocationSnapshot(200000m, 0m, 200000m, 0m, 200000m, 0m,
            60m, 70m, 30m, 40m, 100m, [], new AccountConcentrationSnapshot(null, 0m, 0m, 0m, 0m, 0));
        // On 200000 the plan sells 40000 of equity, 20 percentage points, and puts the same 40000
        // into fixed income and cash, so the total stays unchanged.
        var plan = AccountRebalancePlanner.Build(ClientRiskTolerance.Balanced, alloc);

        Assert.Equal(45m, plan.TargetEquityPct);
        Assert.Equal(40000m, plan.EquitySellAmount);
        Assert.Equal(0m, plan.EquityBuyAmount);
        Assert.Equal(40000m, plan.FixedCashBuyAmount);
        // Under 90 % classified the midpoints are unreliable, so no plan is given.
        Assert.Null(AccountRebalancePlanner.Build(ClientRiskTolerance.Balanced, alloc with { ClassificationCoveragePct = 80m }));
    }

    [Fact]
    public void RiskPortfolio_TargetsSleevesAndBacktest()
    {
        // Conservative allows at most 20 % equity, at least 80 % fixed income and cash, and no
        // QDII.
        var conservative = RiskPortfolioRecommendationPresenter.ResolveTarget(ClientRiskTolerance.Conservative);
        Assert.Equal((0m, 20m, 80m, 100m, 0m),
            (conservative.EquityMinPct, conservative.EquityMaxPct, conservative.FixedCashMinPct, conservative.FixedCashMaxPct, conservative.QdiiCapPct));

        // Balanced gets a 15 % QDII cap, model sleeves and a backtest labelled with its risk name,
        // even with a null second argument.
        var balanced = RiskPortfolioRecommendationPresenter.Build(ClientRiskTolerance.Balanced, null);
        Assert.Equal(15m, balanced.Target.QdiiCapPct);
        Assert.NotEmpty(balanced.ModelSleeves);
        Assert.Equal("稳健型", balanced.Backtest?.RiskName);
        Assert.Equal("Balanced", RiskToleranceKeys.ToKey(ClientRiskTolerance.Balanced));
        // Parse trims the text and ignores case.
        Assert.Equal(ClientRiskTolerance.Aggressive, RiskToleranceKeys.Parse(" aggressive "));

        // An unspecified tolerance yields an empty recommendation, with no sleeves and no metrics.
        var unset = RiskPortfolioRecommendationPresenter.Build(ClientRiskTolerance.Unspecified, null);
        Assert.Empty(unset.ModelSleeves);
        Assert.Null(unset.Metrics);
    }
}
