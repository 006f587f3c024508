using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// One advisory-output line describing a mechanical rule that changed the recommendation.
/// </summary>
/// <param name="Action">Concise advisory action.</param>
/// <param name="Detail">Evidence-backed explanation.</param>
public sealed record RiskPortfolioAdjustment(
    string Action,
    string Detail);

/// <summary>
/// Portfolio-level metrics for the static recommendation.
/// </summary>
/// <param name="CoveredWeightPct">Percentage of target model weight with enough history for 3-year metrics.</param>
/// <param name="Pct3y">Weighted 3-year return percentage.</param>
/// <param name="Cagr3y">Weighted 3-year CAGR percentage.</param>
/// <param name="MaxDd3y">Weighted 3-year max-drawdown percentage, as an absolute magnitude.</param>
public sealed record RiskPortfolioMetrics(
    decimal CoveredWeightPct,
    decimal Pct3y,
    decimal Cagr3y,
    decimal MaxDd3y);

/// <summary>
/// Full result returned to the presentation shell.
/// </summary>
/// <param name="Risk">Requested risk tolerance.</param>
/// <param name="RiskDisplayName">Tier display name.</param>
/// <param name="Target">Raw model target.</param>
/// <param name="ModelSleeves">Expected-return and volatility assumptions in input order.</param>
/// <param name="SampleFunds">Sample funds with metrics, excluding the full eligible-candidate pool.</param>
/// <param name="CurrentCashPct">Typed anchor cash percentage.</param>
/// <param name="CurrentEquityPct">Typed anchor total-equity percentage.</param>
/// <param name="Adjustments">Screen-adjustment advisory lines.</param>
public sealed record RiskPortfolioRecommendation(
    ClientRiskTolerance Risk,
    string RiskDisplayName,
    RiskPortfolioTarget Target,
    IReadOnlyList<RiskModelSleeve> ModelSleeves,
    IReadOnlyList<RiskPortfolioSampleFund> SampleFunds,
    decimal CurrentCashPct,
    decimal CurrentEquityPct,
    IReadOnlyList<RiskPortfolioAdjustment> Adjustments)
{
    /// <summary>Eligible candidates that missed the returned sample.</summary>
    public IReadOnlyList<RiskPortfolioSampleFund> Alternates { get; init; }
        = Array.Empty<RiskPortfolioSampleFund>();

    /// <summary>Weighted static-portfolio metrics.</summary>
    public RiskPortfolioMetrics? Metrics { get; init; }

    /// <summary>In-sample historical replay of the static sample portfolio.</summary>
    public RiskPortfolioBacktest? Backtest { get; init; }

    /// <summary>Trend de-risk decision and target-table mutation.</summary>
    public TrendDeRiskDecision? TrendDeRisk { get; init; }

    /// <summary>Fixed cash percentage after tail cap and de-risk overlays.</summary>
    public decimal CurrentFixedCashPct { get; init; }

    /// <summary>Equity lower bound used by the final presentation table.</summary>
    public decimal CurrentEquityMinPct { get; init; }

    /// <summary>Equity upper bound used by the final presentation table.</summary>
    public decimal CurrentEquityMaxPct { get; init; }
}
