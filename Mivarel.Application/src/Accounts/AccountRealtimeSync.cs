/*
 * Keeps an account's realtime feed running by reading a server stream, and when the stream fails
 * with a transient error it switches to paged polling for a fixed window before trying the stream
 * again. Both paths pass each event through shared de-duplication state, hand accepted events to
 * the delta callback, and schedule a debounced snapshot reload. The instance keeps that state
 * across stream and poll rounds, so polling resumes from the last accepted id.
 */
using System.Net.Http;
using Mivarel.Application.Scheduling;

namespace Mivarel.Application.Accounts;

public sealed class AccountRealtimeSync : IAsyncDisposable
{
    /// <summary>
    /// This is the number of events requested per poll call unless the constructor is given another
    /// positive size.
    /// </summary>
    private const int DefaultPollPageSize = 100;
    /// <summary>
    /// This sets how long polling continues before the stream is tried again.
    /// </summary>
    private static readonly TimeSpan DefaultPollFallbackRetrySseAfter = TimeSpan.FromMinutes(5);
    private readonly IAccountRealtimeClient _realtimeClient;
    private readonly TimeSpan _snapshotDebounce;
    private readonly TimeSpan _pollInterval;
    private readonly TimeSpan _pollFallbackRetrySseAfter;
    private readonly int _pollPageSize;
    /// <summary>
    /// Together with the order queue and the last id, this forms the de-duplication state handed to
    /// the retention presenter, and it persists across stream reconnects and poll rounds.
    /// </summary>
    private readonly HashSet<string> _recentEventIds = new(StringComparer.Ordinal);
    private readonly Queue<string> _recentEventIdOrder = new();
    /// <summary>
    /// One lock guards both the de-duplication state and the pending reload source, which the
    /// background reload task also touches.
    /// </summary>
    private readonly object _syncRoot = new();
    private string? _lastEventId;
    /// <summary>
    /// Holds the source for the debounce window still waiting; it is replaced on each accepted
    /// event and cleared when its task ends or on dispose.
    /// </summary>
    private CancellationTokenSource? _pendingReloadCts;
    private static TimeSpan DefaultSnapshotDebounce => DataRefreshPolicy.AccountPollDebounce;
    private static TimeSpan DefaultPollInterval => DataRefreshPolicy.AccountPollFallback;

    public AccountRealtimeSync(
        IAccountRealtimeClient realtimeClient,
        TimeSpan? snapshotDebounce = null,
        TimeSpan? pollInterval = null,
        int pollPageSize = DefaultPollPageSize,
        TimeSpan? pollFallbackRetrySseAfter = null)
    {
        _realtimeClient = realtimeClient ?? throw new ArgumentNullException(nameof(realtimeClient));
        _snapshotDebounce = snapshotDebounce ?? DefaultSnapshotDebounce;
        // A zero debounce is allowed and starts the reload without waiting; only negative values
        // are rejected.
        if (_snapshotDebounce < TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(snapshotDebounce), "Debounce cannot be negative.");
        }

        _pollInterval = pollInterval ?? DefaultPollInterval;
        if (_pollInterval <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(pollInterval), "Poll interval must be positive.");
        }

        if (pollPageSize <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(pollPageSize), "Poll page size must be positive.");
        }

        _pollPageSize = pollPageSize;
        _pollFallbackRetrySseAfter = pollFallbackRetrySseAfter ?? DefaultPollFallbackRetrySseAfter;
        if (_pollFallbackRetrySseAfter <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(pollFallbackRetrySseAfter), "Poll fallback retry window must be positive.");
        }
    }

    /// <summary>
    /// Runs until the stream ends normally, the token is cancelled, or a non-transient error
    /// escapes either path; the fallback callback may be null.
    /// </summary>
    public async Task RunAsync(
        string accessToken,
        Action<AccountRealtimeEvent> onDeltaEvent,
        Func<CancellationToken, Task> snapshotReloadAsync,
        Action<Exception>? onFallbackActivated,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentException("Access token is required.", nameof(accessToken));
        }

        ArgumentNullException.ThrowIfNull(onDeltaEvent);
        ArgumentNullException.ThrowIfNull(snapshotReloadAsync);

        // The token is trimmed once so stream and poll calls send the same value.
        var normalizedAccessToken = accessToken.Trim();

        // Each round tries the stream first; a transient failure switches to polling, and when the
        // poll window expires the loop returns here to reopen the stream.
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                await RunStreamAsync(normalizedAccessToken, onDeltaEvent, snapshotReloadAsync, cancellationToken);
                // A stream that ends without error finishes the whole run instead of reconnecting.
                return;
            }
            catch (Exception ex) when (ShouldFallbackToPolling(ex, cancellationToken))
            {
                NotifyFallbackActivated(onFallbackActivated, ex);
                await RunPollFallbackAsync(normalizedAccessToken, onDeltaEvent, snapshotReloadAsync, cancellationToken);
            }
        }
    }

    private static void NotifyFallbackActivated(Action<Exception>? callback, Exception exception)
    {
        if (callback is null)
        {
            return;
        }

        try
        {
            callback(exception);
        }
        catch
        {
            // Diagnostics callback must not break realtime sync.
        }
    }

    private async Task RunStreamAsync(
        string accessToken,
        Action<AccountRealtimeEvent> onDeltaEvent,
        Func<CancellationToken, Task> snapshotReloadAsync,
        CancellationToken cancellationToken)
    {
        // Cancellation goes both to the subscribe call and to the enumerator, so a cancelled token
        // stops the wait for the next item.
        await foreach (var item in _realtimeClient.SubscribeAsync(accessToken, cancellationToken).WithCancellation(cancellationToken))
        {
            // The accept result is ignored here, so duplicates are simply dropped.
            HandleRealtimeEvent(item, onDeltaEvent, snapshotReloadAsync, cancellationToken);
        }
    }

    private async Task RunPollFallbackAsync(
        string accessToken,
        Action<AccountRealtimeEvent> onDeltaEvent,
        Func<CancellationToken, Task> snapshotReloadAsync,
        CancellationToken cancellationToken)
    {
        // The cursor starts at the last id already accepted (empty asks for the first page) and
        // moves to each newly accepted id.
        var cursor = _lastEventId ?? string.Empty;

        // The window is measured from entry and does not reset on success, so polling ends once it
        // passes even while polls keep returning events.
        var nextSseAttemptAt = DateTimeOffset.UtcNow.Add(_pollFallbackRetrySseAfter);

        while (DateTimeOffset.UtcNow < nextSseAttemptAt)
        {
            cancellationToken.ThrowIfCancellationRequested();
            IReadOnlyList<AccountRealtimeEvent>? events;

            try
            {
                events = await _realtimeClient.PollAsync(accessToken, cursor, _pollPageSize, cancellationToken);
            }
            catch (Exception ex) when (IsRetryableTransientFailure(ex, cancellationToken))
            {
                // Transient poll errors wait one interval and retry with the same cursor, while
                // any other error leaves this method and RunAsync, because it is thrown from
                // inside the outer catch block.
                await Task.Delay(_pollInterval, cancellationToken);
                continue;
            }

            // Records whether this page applied anything, which decides whether to wait before the
            // next poll.
            var appliedAny = false;
            foreach (var item in events)
            {
                if (HandleRealtimeEvent(item, onDeltaEvent, snapshotReloadAsync, cancellationToken))
                {
                    appliedAny = true;
                    var eventId = item.EventId?.Trim() ?? string.Empty;
                    if (!string.IsNullOrWhiteSpace(eventId))
                    {
                        // Only accepted ids move the cursor, so a page of duplicates leaves it
                        // where it was.
                        cursor = eventId;
                    }
                }
            }

            // After applying events the next poll is sent at once to drain further pages, while an
            // empty or all-duplicate page waits one interval before the window is checked again.
            if (!appliedAny)
            {
                await Task.Delay(_pollInterval, cancellationToken);
            }
        }
    }

    /// <summary>
    /// The stream switches to polling in exactly the transient cases handled below.
    /// </summary>
    private static bool ShouldFallbackToPolling(Exception exception, CancellationToken cancellationToken)
        => IsRetryableTransientFailure(exception, cancellationToken);

    private static bool IsRetryableTransientFailure(Exception exception, CancellationToken cancellationToken)
    {
        // Cancellation requested by the caller is never treated as transient, so it propagates and
        // ends the run.
        if (exception is OperationCanceledException && cancellationToken.IsCancellationRequested)
        {
            return false;
        }

        // Other cancellations, such as an HttpClient timeout raised as TaskCanceledException, and
        // I/O errors count as transient.
        if (exception is TaskCanceledException or IOException)
        {
            return true;
        }

        if (exception is not HttpRequestException httpEx)
        {
            return false;
        }

        // An HTTP failure with no status code, such as a connection failure, is retried.
        if (httpEx.StatusCode is null)
        {
            return true;
        }

        // Example: 429 or 503 counts as transient, while 401 or 404 does not and propagates out of
        // RunAsync.
        var status = (int)httpEx.StatusCode;
        return status == 429 || status >= 500;
    }

    /// <summary>
    /// Returns true only when the event id was new, and the delta callback runs before the reload
    /// is scheduled.
    /// </summary>
    private bool HandleRealtimeEvent(
        AccountRealtimeEvent item,
        Action<AccountRealtimeEvent> onDeltaEvent,
        Func<CancellationToken, Task> snapshotReloadAsync,
        CancellationToken cancellationToken)
    {
        if (!TryAcceptEvent(item))
        {
            return false;
        }

        // Incremental updates never block realtime listening.
        onDeltaEvent(item);

        // Full snapshot reload is coalesced by debounce window.
        ScheduleSnapshotReload(snapshotReloadAsync, cancellationToken);
        return true;
    }

    private bool TryAcceptEvent(AccountRealtimeEvent item)
    {
        // No override is passed, so the presenter's default cap of 512 ids applies.
        lock (_syncRoot)
        {
            return AccountRealtimeSeenEventIdsRetentionPresenter.TryAccept(
                _recentEventIds,
                _recentEventIdOrder,
                ref _lastEventId,
                item.EventId);
        }
    }

    private void ScheduleSnapshotReload(
        Func<CancellationToken, Task> snapshotReloadAsync,
        CancellationToken cancellationToken)
    {
        CancellationTokenSource reloadCts;
        lock (_syncRoot)
        {
            // Cancelling the previous window merges bursts: with a 2-second debounce, events at 0,
            // 1 and 1.5 seconds cause one reload at about 3.5 seconds.
            _pendingReloadCts?.Cancel();
            _pendingReloadCts?.Dispose();
            // The source is linked to the run token, so cancelling the run also stops a reload
            // that is waiting or running.
            _pendingReloadCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            reloadCts = _pendingReloadCts;
        }

        // The task starts with CancellationToken.None so it always reaches its finally block and
        // releases its source, even if cancellation came first.
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(_snapshotDebounce, reloadCts.Token);
                // A reload already in progress also receives the window token, so a newer event
                // cancels it too.
                await snapshotReloadAsync(reloadCts.Token);
            }
            catch (OperationCanceledException)
            {
                // The latest debounce window was replaced.
            }
            finally
            {
                lock (_syncRoot)
                {
                    // Only the task that still owns the current source clears it, so a superseded
                    // task cannot dispose a newer window's source.
                    if (ReferenceEquals(_pendingReloadCts, reloadCts))
                    {
                        _pendingReloadCts.Dispose();
                        _pendingReloadCts = null;
                    }
                }
            }
        }, CancellationToken.None);
    }

    /// <summary>
    /// Cancels any pending reload but does not stop a running RunAsync, which ends only through its
    /// own token.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        lock (_syncRoot)
        {
            _pendingReloadCts?.Cancel();
            _pendingReloadCts?.Dispose();
            _pendingReloadCts = null;
        }

        return ValueTask.CompletedTask;
    }
}
