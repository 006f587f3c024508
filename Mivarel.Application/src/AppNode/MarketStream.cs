/*
 * Realtime market stream. ConnectAsync opens a connection for quote codes and a trade date. The
 * connection interface lets callers switch the minute subscription and read events, and it is
 * disposed asynchronously. assetType defaults to index.
 */
using System.Threading.Channels;

namespace Mivarel.Application.AppNode;

/// <summary>分钟线 + 5s 增量合流通道。所有写最终落到一条 WebSocket 消息流上。</summary>
public interface IMarketStreamRealtimeClient
{
    Task<MarketStreamConnection> ConnectAsync(
        string accessToken,
        string quoteCodes,
        string tradeDate,
        CancellationToken cancellationToken,
        string assetType = "index");
}

/// <summary>持续订阅/读取到的事件。</summary>
public interface IMarketStreamConnection : IAsyncDisposable
{
    /// <summary>
    /// Subscribes minute data for the given codes and trade date on an open connection.
    /// </summary>
    Task SubscribeMinuteAsync(string codes, string tradeDate, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes no codes, so it stops whatever minute subscription is current.
    /// </summary>
    Task UnsubscribeMinuteAsync(CancellationToken cancellationToken = default);
    IAsyncEnumerable<MarketStreamEvent> ReadEventsAsync(CancellationToken cancellationToken);
}
