/*
 * A mutable per-user cache of risk tolerance, liquidity need, other holdings and client context.
 * It is tagged with the RiskKey it was filled under.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 账户中心「风险档 + 流动性需求」用户级缓存。
/// </summary>
public sealed class AccountReportClientCacheState
{
    public ClientRiskTolerance Risk { get; set; }

    public bool NeedInstantLiquidity { get; set; }

    public IReadOnlyList<LegacyOtherProductHolding>? OtherProducts { get; set; }

    public string? ClientContext { get; set; }

    /// <summary>风险问卷缓存键；空则视为从未录入。</summary>
    public string RiskKey { get; set; } = string.Empty;

    /// <summary>
    /// Blank keys never match, so the empty RiskKey left by Clear cannot count as a hit; the
    /// comparison is ordinal and case-sensitive.
    /// </summary>
    public bool MatchesRiskKey(string? key)
        => !string.IsNullOrWhiteSpace(key)
           && string.Equals(RiskKey, key, StringComparison.Ordinal);

    public void Clear()
    {
        Risk = default;
        NeedInstantLiquidity = false;
        OtherProducts = null;
        ClientContext = null;
        RiskKey = string.Empty;
    }
}
