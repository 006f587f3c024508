/*
 * Holds the mutable state of the index market stream connection alongside the data of the current
 * minute session. Only the reconnect generation is accessed atomically, through Volatile and
 * Interlocked; every other property is a plain auto-property. A reconnect captures the value
 * returned by BumpWsReconnectGeneration and later checks it with MatchesWsReconnectGeneration.
 * Because Clear bumps the generation, any check made with an older value fails.
 */
using System.Threading;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>指数行情 stream 连接与重连代际状态（与分钟 session 分离登记）。</summary>
public sealed class IndexMarketStreamState
{
    /// <summary>
    /// This field is touched only through Volatile.Read, Volatile.Write and Interlocked.Increment.
    /// </summary>
    private int _wsReconnectGeneration;

    public bool Alive { get; set; }
    public bool Connecting { get; set; }
    public long Reconnects { get; set; }

    public int WsReconnectGeneration
    {
        get => Volatile.Read(ref _wsReconnectGeneration);
        set => Volatile.Write(ref _wsReconnectGeneration, value);
    }

    public IMarketStreamConnection? Connection { get; set; }

    /// <summary>当前已连接 stream 的标识键。</summary>
    public string StreamKey { get; set; } = string.Empty;

    /// <summary>当前 minute session 登记的指数行。</summary>
    public IndexMarketEntry? MinuteEntry { get; set; }

    /// <summary>分钟 K 看板补线日 K 批次。</summary>
    public MarketDailyBatch? MinuteBoardDaily { get; set; }

    /// <summary>最近一次分钟 K 成功批次。</summary>
    public MarketMinuteBatch? LastMinuteBatch { get; set; }

    /// <summary>当前分钟 session 代际。</summary>
    public int MinuteGeneration { get; set; }

    /// <summary>
    /// Returns the incremented value and wraps on int overflow. Example: at generation 4 it returns
    /// 5, so a later check made with 4 no longer matches.
    /// </summary>
    public int BumpWsReconnectGeneration() => Interlocked.Increment(ref _wsReconnectGeneration);

    public bool MatchesWsReconnectGeneration(int generation) =>
        generation == WsReconnectGeneration;

    public bool IsActiveOrConnecting => Alive || Connecting;

    public void MarkConnecting() => Connecting = true;

    /// <summary>
    /// Becoming alive also clears Connecting and resets Reconnects to zero.
    /// </summary>
    public void MarkAlive()
    {
        Alive = true;
        Connecting = false;
        Reconnects = 0;
    }

    public void MarkDisconnected()
    {
        Alive = false;
        Connecting = false;
    }

    /// <summary>
    /// Leaves the connection, the stream key and the generation untouched, so the minute session
    /// can be dropped while the stream stays up.
    /// </summary>
    public void ClearMinuteSession()
    {
        MinuteEntry = null;
        MinuteBoardDaily = null;
        LastMinuteBatch = null;
        MinuteGeneration = 0;
    }

    /// <summary>
    /// Full reset also bumps the generation, so any pending reconnect no longer matches.
    /// </summary>
    public void Clear()
    {
        // MarkDisconnected does not touch Reconnects, so it is zeroed here separately.
        MarkDisconnected();
        Reconnects = 0;
        BumpWsReconnectGeneration();
        Connection = null;
        StreamKey = string.Empty;
        ClearMinuteSession();
    }
}
