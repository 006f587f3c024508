/*
 * An immutable record bundling the stored risk tolerance with optional market, policy, stats and
 * allocation snapshots that the recommendation panel reads.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>
/// 组合推荐横幅加载出来的上下文快照；Stats/Allocation 按需填入（主页横幅可保持 null 只读风控/市场结论）。
/// </summary>
public sealed record RiskPortfolioPanelContext(
    ClientRiskTolerance StoredRisk,
    MarketEmaConclusionSnapshot? MarketEma,
    PolicyNewsSnapshot? PolicyNews,
    LegacyAccountOverviewStats? Stats = null,
    AccountAllocationSnapshot? Allocation = null)
{
    /// <summary>
    /// A single shared instance: StoredRisk is the enum's zero value and every snapshot is null, so
    /// a "with" expression is needed to fill any part.
    /// </summary>
    public static RiskPortfolioPanelContext Empty { get; } = new(
        StoredRisk: default,
        MarketEma: null,
        PolicyNews: null,
        Stats: null,
        Allocation: null);
}
