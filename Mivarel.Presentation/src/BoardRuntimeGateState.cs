namespace Mivarel.Presentation;

/// <summary>
/// 盘面运行态门闩（对齐 Web <c>BeginGuzhiHydratedPageSoftRefresh</c> + <c>_guzhiAutolock</c> 思路）。
/// 纯状态载体：不碰 UI。
/// </summary>
public sealed class BoardRuntimeGateState
{
    /// <summary>谷值家族软刷新是否进行中；进行中禁止再启动下一次 <c>Force=true</c>，防止子 VM 重建叠加。</summary>
    public bool GuzhiSoftRefreshInFlight { get; set; }

    /// <summary>头部一键筛选按钮的临时静默截止时刻（ticks）。</summary>
    public long HeaderSyncSuppressUntilTick { get; set; }

    /// <summary>盘面 Tab 已激活但左列谷值列因谷值首帧未到而暂缺，待后续合并刷新。</summary>
    public bool GuzhiSetupColumnsRefreshPending { get; set; }

    /// <summary>最近一次收到「真实滚动」的横向偏移。</summary>
    public double HorizontalOffset { get; set; }

    /// <summary>纯几何对照探针（<see cref="Mivarel.Presentation.BoardPaintTextCacheMetricsPresenter.IsSameFontSize"/>）成功次数。</summary>
    public int DbgAlignProbeCount { get; set; }

    /// <summary>谷值激活帧尚无 active override 可筛时，只写 controller 推荐位；等下一拍用 active override 低频复筛。</summary>
    public bool SuppressGuzhiFilterInActivateFrame { get; set; }

    /// <summary>
    /// Suppression ends exactly at the deadline tick, because the comparison is strict.
    /// </summary>
    public bool IsHeaderSyncSuppressed(long nowTick) => nowTick < HeaderSyncSuppressUntilTick;

    /// <summary>
    /// This adds milliseconds directly to nowTick, so the caller's ticks must be in milliseconds
    /// for the duration to hold.
    /// </summary>
    public void SuppressHeaderSyncFor(long durationMs, long nowTick)
    {
        HeaderSyncSuppressUntilTick = nowTick + durationMs;
    }

    /// <summary>
    /// This resets every field, which also ends any suppression window and any in-flight soft
    /// refresh flag.
    /// </summary>
    public void Clear()
    {
        GuzhiSoftRefreshInFlight = false;
        HeaderSyncSuppressUntilTick = 0;
        GuzhiSetupColumnsRefreshPending = false;
        HorizontalOffset = 0;
        DbgAlignProbeCount = 0;
        SuppressGuzhiFilterInActivateFrame = false;
    }
}
