using Mivarel.Application.Scheduling;

namespace Mivarel.Application.Scheduling;

/// <summary>
/// 桌面实时数据周期（可 Configure 覆盖）。不控制指定场合按钮点击的单次刷新。
/// </summary>
public static class DataRefreshPolicy
{
    /// <summary>盘中时段内看板/账户列表估值刷新。</summary>
    public static TimeSpan BoardGuzhiSession { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>非交易时段降频刷新。</summary>
    public static TimeSpan BoardGuzhiIdle { get; set; } = TimeSpan.FromMinutes(5);

    /// <summary>基金详情区（折线图/当日）刷新。</summary>
    public static TimeSpan FundDetailGuzhi { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>底栏沪市快照轮询。</summary>
    public static TimeSpan StatusBarPoll { get; set; } = TimeSpan.FromSeconds(15);

    /// <summary>VPS POST presence 心跳（发布页/SPA 登录态）。</summary>
    public static TimeSpan PresenceHeartbeat { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>
    /// 离线包探活 / 本地主动下载间隔。多客户端同网段时易触发 VPS 包站拦截（rate limit /
    /// logical regional），默认 20 分钟；VPS 写操作成功后由调用方显式 force 重置。
    /// </summary>
    public static TimeSpan OfflinePackProbe { get; set; } = TimeSpan.FromMinutes(20);

    /// <summary>
    /// GET /manifest 进程内缓存 TTL。VPS 单客户端 manifest 限频；多客户端同 IP 时很快被拦截，
    /// 默认 20 分钟（与离线包探活一致）。本地变更（新增 fund/member/account）会失效缓存。
    /// </summary>
    public static TimeSpan ManifestTtl { get; set; } = TimeSpan.FromMinutes(20);

    /// <summary>GET /public/fund-day-cache 指数预热节流。</summary>
    public static TimeSpan IndexDailyCacheRefresh { get; set; } = TimeSpan.FromMinutes(5);

    /// <summary>账户页轻量轮询兜底（不替代 SignalR）。</summary>
    public static TimeSpan AccountPollFallback { get; set; } = TimeSpan.FromSeconds(3);

    /// <summary>账户 payload 变化后持仓区 debounce。</summary>
    public static TimeSpan AccountPollDebounce { get; set; } = TimeSpan.FromSeconds(2);
}
