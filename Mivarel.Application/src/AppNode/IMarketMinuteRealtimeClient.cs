namespace Mivarel.Application.AppNode;

/// <summary>5s 分钟线增量推送抽象（网关中继到 datafeed 的 SSE）。</summary>
public interface IMarketMinuteRealtimeClient
{
    /// <summary>
    /// 订阅分钟线增量推送。连接断开时序列会终止；caller 应在 finally 中停止订阅释放资源。
    /// </summary>
    IAsyncEnumerable<MarketMinuteBatch> SubscribeAsync(
        string accessToken,
        string codes,
        string tradeDate,
        long sinceVersion,
        CancellationToken cancellationToken);
}
