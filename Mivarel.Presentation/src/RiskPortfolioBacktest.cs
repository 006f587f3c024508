namespace Mivarel.Presentation;

/// <summary>风险线回测/OOS。</summary>
public sealed record RiskPortfolioBacktest(
    string? RiskKey,
    string? RiskName,
    string? Variant,
    string? Fingerprint,
    decimal EquityPct,
    string? PeriodStart,
    string? PeriodEnd,
    int TradingDays,
    decimal CagrPct,
    decimal VolPct,
    decimal MaxDrawdownPct,
    decimal Sharpe,
    decimal BenchCagrPct,
    decimal BenchMaxDrawdownPct,
    string? OosStart,
    string? OosEnd,
    decimal OosReturnPct,
    decimal BenchOosReturnPct,
    decimal PortfolioBeta,
    decimal OosBeta);
