/*
 * Puts the stream connection interface over three delegates supplied by the caller: a command
 * sender, an event reader and a disposer. The class holds no transport or state beyond these
 * delegates. Subscribe and unsubscribe each build an anonymous command object and pass it to the
 * sender. Reading and disposal forward straight to the other two delegates.
 */
namespace Mivarel.Application.AppNode;

public sealed class MarketStreamConnection : IMarketStreamConnection, IAsyncDisposable
{
    private readonly Func<object, CancellationToken, Task> _sendCommandAsync;
    private readonly Func<CancellationToken, IAsyncEnumerable<MarketStreamEvent>> _readEventsAsync;
    private readonly Func<ValueTask> _disposeAsync;

    private MarketStreamConnection(
        Func<object, CancellationToken, Task> sendCommandAsync,
        Func<CancellationToken, IAsyncEnumerable<MarketStreamEvent>> readEventsAsync,
        Func<ValueTask> disposeAsync)
    {
        _sendCommandAsync = sendCommandAsync;
        _readEventsAsync = readEventsAsync;
        _disposeAsync = disposeAsync;
    }

    /// <summary>
    /// The constructor is private, so Create is the only way to build an instance.
    /// </summary>
    public static MarketStreamConnection Create(
        Func<object, CancellationToken, Task> sendCommandAsync,
        Func<CancellationToken, IAsyncEnumerable<MarketStreamEvent>> readEventsAsync,
        Func<ValueTask> disposeAsync) => new(sendCommandAsync, readEventsAsync, disposeAsync);

    /// <summary>
    /// The anonymous object's property names come from the parameter names, so renaming codes or
    /// tradeDate renames the command's fields.
    /// </summary>
    public Task SubscribeMinuteAsync(string codes, string tradeDate, CancellationToken cancellationToken = default)
        => _sendCommandAsync(new { type = "subscribe_minute", codes, tradeDate }, cancellationToken);

    public Task UnsubscribeMinuteAsync(CancellationToken cancellationToken = default)
        => _sendCommandAsync(new { type = "unsubscribe_minute" }, cancellationToken);

    /// <summary>
    /// Each call invokes the reader delegate again with the given token.
    /// </summary>
    public IAsyncEnumerable<MarketStreamEvent> ReadEventsAsync(CancellationToken cancellationToken)
        => _readEventsAsync(cancellationToken);

    public ValueTask DisposeAsync() => _disposeAsync();
}
