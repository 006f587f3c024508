/*
 * Decides how long to wait before a realtime reconnect, and lets a scheduled reconnect check later
 * whether it should still run. Schedule cancels any earlier pending reconnect and returns a delay
 * with a fresh cancellation token. Under a lock, it also moves forward a not-before time that is
 * shared across calls. The caller waits out the delay, then passes the token and both access
 * tokens to CanRun. CancelPending or Dispose cancels whatever is still pending.
 */
namespace Mivarel.Presentation;

public readonly record struct AccountRealtimeReconnectSchedule(
    TimeSpan WaitDelay,
    CancellationToken Token);

public sealed class AccountRealtimeReconnectGate : IDisposable
{
    private readonly object _syncRoot = new();
    private CancellationTokenSource? _pendingReconnectCts;
    /// <summary>
    /// Earliest UTC time the next reconnect may start; MinValue means there is no limit until the
    /// first Schedule call.
    /// </summary>
    private DateTime _notBeforeUtc = DateTime.MinValue;

    public AccountRealtimeReconnectSchedule Schedule(AccountFailureFeedback feedback, DateTime nowUtc)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        var normalizedNow = NormalizeUtc(nowUtc);
        var reconnectDelay = BuildReconnectDelay(feedback);

        lock (_syncRoot)
        {
            // Cancelling the previous source first leaves only the newest schedule's token live,
            // so older waiting reconnects see the cancellation in CanRun.
            _pendingReconnectCts?.Cancel();
            _pendingReconnectCts?.Dispose();
            _pendingReconnectCts = new CancellationTokenSource();

            var projectedReconnectAt = normalizedNow + reconnectDelay;
            // Example: a call at time T after a server error waits 5 s and sets not-before to T+10
            // s. A later call at T+1 s with a 3 s delay projects T+4 s, is pushed to T+10 s,
            // returns a 9 s wait, and moves not-before to T+15 s.
            if (projectedReconnectAt < _notBeforeUtc)
            {
                projectedReconnectAt = _notBeforeUtc;
            }

            _notBeforeUtc = projectedReconnectAt + BuildReconnectThrottleWindow();

            var actualDelay = projectedReconnectAt - normalizedNow;
            if (actualDelay < TimeSpan.Zero)
            {
                actualDelay = TimeSpan.Zero;
            }

            return new AccountRealtimeReconnectSchedule(actualDelay, _pendingReconnectCts.Token);
        }
    }

    public bool CanRun(
        CancellationToken reconnectToken,
        string? currentAccessToken,
        string expectedAccessToken)
    {
        // A newer Schedule call or CancelPending cancels this token, so a superseded reconnect
        // stops here.
        if (reconnectToken.IsCancellationRequested)
        {
            return false;
        }

        // Both tokens are trimmed and compared ordinally. A blank expected token always refuses,
        // so an empty current token can never pass.
        var expectedToken = expectedAccessToken?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(expectedToken))
        {
            return false;
        }

        var currentToken = currentAccessToken?.Trim() ?? string.Empty;
        return string.Equals(currentToken, expectedToken, StringComparison.Ordinal);
    }

    public void CancelPending()
    {
        lock (_syncRoot)
        {
            _pendingReconnectCts?.Cancel();
            _pendingReconnectCts?.Dispose();
            _pendingReconnectCts = null;
        }
    }

    public void Dispose()
    {
        CancelPending();
    }

    internal static TimeSpan BuildReconnectDelay(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Rate limiting and server errors wait 5 s; every other failure kind waits 3 s.
        return feedback.Kind switch
        {
            AccountFailureKind.TooManyRequests => TimeSpan.FromSeconds(5),
            AccountFailureKind.ServerError => TimeSpan.FromSeconds(5),
            _ => TimeSpan.FromSeconds(3)
        };
    }

    internal static TimeSpan BuildReconnectThrottleWindow()
    {
        return TimeSpan.FromSeconds(5);
    }

    private static DateTime NormalizeUtc(DateTime value)
    {
        // A value of Unspecified kind is taken as UTC without conversion, so a local clock value
        // is shifted only if it carries Local kind.
        return value.Kind switch
        {
            DateTimeKind.Utc => value,
            DateTimeKind.Local => value.ToUniversalTime(),
            _ => DateTime.SpecifyKind(value, DateTimeKind.Utc)
        };
    }
}
