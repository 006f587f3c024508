/*
 * Holds a fixed table of gross backtest results, one record per risk tier and weight variant, and
 * offers two lookups over it. `For` selects the base-variant record of a tier. `ForFingerprint`
 * selects the exact weight set whatever its variant. Both scan `All` in order and return the first
 * match, or null when nothing matches. The other members are constants and a localized name that
 * go with the table. The class holds no mutable state, so the lookups can be called in any order.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 组合推荐面板用的回测 wire record（由脚本 gen_risk_portfolio_backtest.py 生成）。
/// 更新方式：跑脚本，替换本文件里的 record 列表 + GeneratedAt。
/// 回测 CAGR 为毛值（未计费率）。
/// </summary>
public static class RiskPortfolioBacktestSnapshot
{
    /// <summary>
    /// Plain timestamp text with no zone offset; nothing here parses it.
    /// </summary>
    public const string GeneratedAt = "2026-10-23T14:27:30";

    /// <summary>
    /// The same code also appears as a weighted leg in both Aggressive fingerprints, so a leg
    /// matching BenchCode can sit inside a portfolio.
    /// </summary>
    public const string BenchCode = "510300";

    /// <summary>基础权重（前瞻分析之 trend_multiplier 作用之前）。</summary>
    public const string BaseVariant = "base";

    /// <summary>De-risk 后的权重。</summary>
    public const string DeRiskVariant = "dr25";

    /// <summary>
    /// Expression-bodied, so UiMessages.Get runs on every access with this key and the inline
    /// Chinese text; nothing is cached here.
    /// </summary>
    public static string BenchName => UiMessages.Get("RiskPortfolioBenchName", "华泰柏瑞沪深300MIVAREL");

    /// <summary>
    /// Matches the enum's name case-insensitively and pins Variant to "base", so it never returns a
    /// dr25 record. For example, an enum value named Balanced returns the record with EquityPct
    /// 50.00 and CagrPct 13.34. A name with no record, or any tier without a base row, yields null.
    /// </summary>
    public static RiskPortfolioBacktest? For(ClientRiskTolerance risk)
    {
        // 默认 base；不带 Variant 的兼容调用按 base 拿
        return All.FirstOrDefault(x =>
            string.Equals(x.RiskKey, risk.ToString(), StringComparison.OrdinalIgnoreCase)
            && string.Equals(x.Variant, BaseVariant, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>按指纹精确拿回测（C 之 proposals 已把 De-risk 后的权重 upsert 进库，应调这个）。</summary>
    public static RiskPortfolioBacktest? ForFingerprint(ClientRiskTolerance risk, string fingerprint)
    {
        // The fingerprint is compared ordinally, so formatting must match exactly: "000198:0.4"
        // does not equal "000198:0.4000". The risk name stays case-insensitive and Variant is not
        // checked, so base or dr25 can come back. EquityPct traces from the weights: for Balanced
        // base, 1 - 0.15 (000198) - 0.35 (110027) = 0.50 gives 50.00. For dr25, 1 - 0.3998 - 0.35
        // = 0.2502 gives 25.02.
        return All.FirstOrDefault(x =>
            string.Equals(x.Fingerprint, fingerprint, StringComparison.Ordinal)
            && string.Equals(x.RiskKey, risk.ToString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// At most one record per RiskKey and Variant pair, since both lookups take the first match.
    /// Fingerprints list code:weight pairs sorted by code with four decimals, summing to 1, e.g.
    /// 0.4000+0.4000+0.2000 for Conservative. EquityPct tracks the weight outside the 000198
    /// leg: Balanced dr25 has 1 - 0.3998 = 0.6002, giving a figure of 25.02 against 50.00 for base.
    /// </summary>
    public static IReadOnlyList<RiskPortfolioBacktest> All { get; } = new RiskPortfolioBacktest[]
    {
        new(
            RiskKey: "Conservative",
            RiskName: "保守型",
            Variant: "base",
            Fingerprint: "000198:0.4000|003376:0.4000|110017:0.2000",
            EquityPct: 0.00m,
            PeriodStart: "2023-10-23",
            PeriodEnd: "2026-10-22",
            TradingDays: 1096,
            CagrPct: 4.00m,
            VolPct: 0.88m,
            MaxDrawdownPct: -1.21m,
            Sharpe: 4.52m,
            BenchCagrPct: 7.53m,
            BenchMaxDrawdownPct: -19.23m,
            OosStart: "2026-06-30",
            OosEnd: "2026-10-22",
            OosReturnPct: 1.10m,
            BenchOosReturnPct: -18.07m,
            PortfolioBeta: -0.00m,
            OosBeta: -0.06m),
        new(
            RiskKey: "Balanced",
            RiskName: "稳健型",
            Variant: "base",
            Fingerprint: "000198:0.1500|002005:0.0834|003598:0.0833|012835:0.0833|110027:0.3500|160220:0.0833|217002:0.0834|501073:0.0833",
            EquityPct: 50.00m,
            PeriodStart: "2023-10-23",
            PeriodEnd: "2026-10-22",
            TradingDays: 1096,
            CagrPct: 13.34m,
            VolPct: 8.92m,
            MaxDrawdownPct: -15.39m,
            Sharpe: 1.50m,
            BenchCagrPct: 7.53m,
            BenchMaxDrawdownPct: -19.23m,
            OosStart: "2026-06-30",
            OosEnd: "2026-10-22",
            OosReturnPct: -15.39m,
            BenchOosReturnPct: -18.07m,
            PortfolioBeta: 0.46m,
            OosBeta: 0.85m),
        new(
            RiskKey: "Balanced",
            RiskName: "稳健型",
            Variant: "dr25",
            Fingerprint: "000198:0.3998|002005:0.0417|003598:0.0417|012835:0.0417|110027:0.3500|160220:0.0417|217002:0.0417|501073:0.0417",
            EquityPct: 25.02m,
            PeriodStart: "2023-10-23",
            PeriodEnd: "2026-10-22",
            TradingDays: 1096,
            CagrPct: 8.06m,
            VolPct: 5.38m,
            MaxDrawdownPct: -9.97m,
            Sharpe: 1.50m,
            BenchCagrPct: 7.53m,
            BenchMaxDrawdownPct: -19.23m,
            OosStart: "2026-06-30",
            OosEnd: "2026-10-22",
            OosReturnPct: -9.97m,
            BenchOosReturnPct: -18.07m,
            PortfolioBeta: 0.28m,
            OosBeta: 0.55m),
        new(
            RiskKey: "Aggressive",
            RiskName: "激进型",
            Variant: "base",
            Fingerprint: "000198:0.0500|002005:0.0917|003598:0.0917|012835:0.0917|160220:0.0916|217002:0.0917|501073:0.0916|510300:0.4000",
            EquityPct: 95.00m,
            PeriodStart: "2023-10-23",
            PeriodEnd: "2026-10-22",
            TradingDays: 1096,
            CagrPct: 15.57m,
            VolPct: 13.19m,
            MaxDrawdownPct: -19.25m,
            Sharpe: 1.18m,
            BenchCagrPct: 7.53m,
            BenchMaxDrawdownPct: -19.23m,
            OosStart: "2026-06-30",
            OosEnd: "2026-10-22",
            OosReturnPct: -19.25m,
            BenchOosReturnPct: -18.07m,
            PortfolioBeta: 0.79m,
            OosBeta: 1.07m),
        new(
            RiskKey: "Aggressive",
            RiskName: "激进型",
            Variant: "dr25",
            Fingerprint: "000198:0.2999|002005:0.0676|003598:0.0676|012835:0.0676|160220:0.0675|217002:0.0676|501073:0.0675|510300:0.2947",
            EquityPct: 70.01m,
            PeriodStart: "2023-10-23",
            PeriodEnd: "2026-10-22",
            TradingDays: 1096,
            CagrPct: 12.06m,
            VolPct: 9.77m,
            MaxDrawdownPct: -14.36m,
            Sharpe: 1.23m,
            BenchCagrPct: 7.53m,
            BenchMaxDrawdownPct: -19.23m,
            OosStart: "2026-06-30",
            OosEnd: "2026-10-22",
            OosReturnPct: -14.36m,
            BenchOosReturnPct: -18.07m,
            PortfolioBeta: 0.58m,
            OosBeta: 0.79m),
    };
}
