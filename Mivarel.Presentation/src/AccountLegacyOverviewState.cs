using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 旧版账户页概览缓存状态（与 AccountPage UI 缓存字段一一对应，供 CI 与后续迁移共用）。
/// </summary>
public sealed class AccountLegacyOverviewState
{
    public LegacyAccountOverviewStats? Stats { get; set; }

    /// <summary>0 表示 Stats 不可用或已 Reset。</summary>
    public long FreshTick { get; set; } = 0L;

    /// <summary>
    /// HasStats looks only at Stats; FreshTick can still be 0 when stats are present.
    /// </summary>
    public bool HasStats => Stats is not null;

    public bool HasHoldings => Stats is not null && Stats.Holdings.Count > 0;

    public void StampFresh(long tick) => FreshTick = tick;

    /// <summary>
    /// Stats and FreshTick are reset together, so that a tick of 0 goes with missing stats.
    /// </summary>
    public void Clear()
    {
        Stats = null;
        FreshTick = 0L;
    }
}
