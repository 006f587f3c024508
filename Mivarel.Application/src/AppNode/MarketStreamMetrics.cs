/*
 * Collects market-stream health counters from the connection and frame handlers. Each counter is
 * updated through Interlocked, so concurrent callers don't lose increments. Snapshot copies the
 * counters into an immutable record, and ToLogLine renders that record as one diagnostic line. The
 * connection start and last-frame times are Stopwatch ticks where zero means unset: connect
 * success sets the start, disconnect clears it, and every frame refreshes the last-frame tick.
 */
using System; // 引入 ArgumentNullException
using System.Diagnostics; // 引入用于计时性能的 Stopwatch
using System.Threading; // 引入线程库允许使用 Interlocked

namespace Mivarel.Application.AppNode;

/// <summary>
/// 全局市场流的健康状况指标计量指标
/// 这里记录每次收到服务器推送的帧数、断线次数及其重连负载以及最后一次推送距离现在的延迟时间
/// </summary>
public sealed class MarketStreamMetrics
{
    private long _frames; // 总收到的数据帧数
    private long _quoteBatches; // 收到的行情帧统计
    private long _minuteBatches; // 收到的分钟级数据帧统计
    private long _dailyPatches; // 收到每日概要帧统计
    private long _connectAttempts; // 总共发起连接的次数
    private long _connectSuccesses; // 连接成功的总次数
    private long _disconnects; // 总共发生断网掉线次数
    private long _reconnects; // 连接后总重连的次数统计
    /// <summary>
    /// Zero means no frame has arrived yet, which Snapshot reports as -1.
    /// </summary>
    private long _lastFrameTimestamp; // 最近一次收到数据包的时间戳
    /// <summary>
    /// Zero means there is no live connection; this is set on connect success and cleared on
    /// disconnect.
    /// </summary>
    private long _currentConnectionStartTimestamp; // 这次当前连续连接开始时间的时间戳

    /// <summary>
    /// 记录一次底层尝试建立连接起了
    /// </summary>
    public void RecordConnectAttempt()
    {
        Interlocked.Increment(ref _connectAttempts);
    }

    /// <summary>
    /// 成功经由底层建立了连接
    /// </summary>
    public void RecordConnectSuccess()
    {
        // A success both counts the connection and restarts the connected-duration clock.
        Interlocked.Increment(ref _connectSuccesses);
        // 连接成功的瞬间重启相关的连接统计机制
        Interlocked.Exchange(ref _currentConnectionStartTimestamp, Stopwatch.GetTimestamp());
    }

    /// <summary>
    /// 记录监测到当前行情服务物理断开，由于发生断线自然会导致客户端不得不重连
    /// </summary>
    /// <param name="reconnects">此次发生中断距离运行累计执行的重连计数值</param>
    public void RecordDisconnect(long reconnects)
    {
        Interlocked.Increment(ref _disconnects);
        // Reconnects is overwritten with the caller's cumulative count rather than incremented, so
        // the last reported value wins.
        Interlocked.Exchange(ref _reconnects, reconnects);
        // Clearing the start makes Snapshot report zero connected time until the next success.
        Interlocked.Exchange(ref _currentConnectionStartTimestamp, 0L);
    }

    /// <summary>
    /// 每次正常解析获取到通过但合法的服务端帧推送。
    /// 无论具体内容是日内 K 还是每分钟切片都需要调本方法以更新最后活性等信息。
    /// </summary>
    /// <param name="streamEvent">底层系统传递的分片事件</param>
    public void RecordFrame(MarketStreamEvent streamEvent)
    {
        ArgumentNullException.ThrowIfNull(streamEvent);
        // Every frame counts here, including event types that match no case below.
        Interlocked.Increment(ref _frames);

        // Only the three known event types have their own counter, so any other type changes only
        // the frame total and the last-frame time.
        switch (streamEvent)
        {
            case MarketStreamQuoteBatchEvent:
                Interlocked.Increment(ref _quoteBatches);
                break;
            case MarketStreamMinuteBatchEvent:
                Interlocked.Increment(ref _minuteBatches);
                break;
            case MarketStreamDailyPatchEvent:
                Interlocked.Increment(ref _dailyPatches);
                break;
        }

        // 更新时间戳代表这是一次“生命旺盛”的表现
        Interlocked.Exchange(ref _lastFrameTimestamp, Stopwatch.GetTimestamp());
    }

    /// <summary>
    /// 打包当前系统内的行情服务统计健康度指标快照。
    /// 主要用于诊断信息(诊断日志 Logging) 。
    /// </summary>
    /// <returns>包含了计数快照的一轮不可变量体</returns>
    public MarketStreamMetricsSnapshot Snapshot()
    {
        // Each field is read on its own, so under concurrent updates the counters can come from
        // slightly different moments.
        long lastFrame = Interlocked.Read(ref _lastFrameTimestamp);
        long connectionStart = Interlocked.Read(ref _currentConnectionStartTimestamp);
        // Elapsed times are converted from Stopwatch ticks to whole milliseconds, and fractions
        // are truncated by the cast.
        return new MarketStreamMetricsSnapshot(
            Interlocked.Read(ref _frames),
            Interlocked.Read(ref _quoteBatches),
            Interlocked.Read(ref _minuteBatches),
            Interlocked.Read(ref _dailyPatches),
            Interlocked.Read(ref _connectAttempts),
            Interlocked.Read(ref _connectSuccesses),
            Interlocked.Read(ref _disconnects),
            Interlocked.Read(ref _reconnects),
            connectionStart == 0
                ? 0
                : (long)Stopwatch.GetElapsedTime(connectionStart).TotalMilliseconds,
            lastFrame == 0
                ? -1
                : (long)Stopwatch.GetElapsedTime(lastFrame).TotalMilliseconds);
    }
}

/// <summary>
/// 指标计量统计信息不可变快照类
/// </summary>
public sealed record MarketStreamMetricsSnapshot(
    long Frames,
    long QuoteBatches,
    long MinuteBatches,
    long DailyPatches,
    long ConnectAttempts,
    long ConnectSuccesses,
    long Disconnects,
    long Reconnects,
    long ConnectedMs,
    long LastFrameAgeMs)
{
    /// <summary>
    /// 将目前的快照诊断参数生成通用的、方便程序读取可记入控制台的一行式文本。
    /// </summary>
    /// <returns>行情服务诊断长内容文本</returns>
    public string ToLogLine()
    {
        // Emits space-separated key=value pairs in a fixed order, one pair for each snapshot
        // field.
        return
            $"ws-metrics frames={Frames} quote={QuoteBatches} minute={MinuteBatches} dailyPatch={DailyPatches} connAttempt={ConnectAttempts} connOk={ConnectSuccesses} disconnects={Disconnects} reconnects={Reconnects} connectedMs={ConnectedMs} lastFrameAgeMs={LastFrameAgeMs}";
    }
}
