namespace Mivarel.Application.Accounts;

/// <summary>
/// 货基天天分红份额解析器（本地优先 + 分红公告顶处）。
/// </summary>
public interface IMoneyCarryProjector
{
    /// <summary>纯投影（不含顶处）：anchorShare + anchor→target 天数 × 日息，位于最近分红日（含）→ true。</summary>
    bool TryProjectShare(string fundCode, int anchorYmd, decimal anchorShare, int targetYmd, out decimal projectedShare);

    /// <summary>该货基最新的七日年化收益率（百分比），没有则 false。</summary>
    bool TryGetLatestSevenDayAnnualized(string fundCode, out decimal annualizedPct);
}
