/*
 * Drives AccountRealtimeSync.RunAsync against an in-memory client whose stream and poll answers
 * each test scripts, and checks what reaches the event and reload callbacks. The tests cover
 * duplicate ids being dropped, a single debounced reload, a fall back to polling when the stream
 * fails with 503, poll cursors that resume after the last delivered event, and the refusal of a
 * blank token or zero settings.
 */
using System.Net;
using Mivarel.Application.Accounts;

namespace Mivarel.Tests;

// Live account updates: push stream with a polling fallback.
public class AccountsRealtimeTests
{
    /// <summary>
    /// Only the event id varies and the other fields are fixed, so in these tests events are told
    /// apart by id alone.
    /// </summary>
    private static AccountRealtimeEvent Event(string id) => new(id, "deal", "v1", "2024-01-05", "{}");

    /// <summary>
    /// Stream and Poll default to no events, so a test sets only the side it exercises; PollCalls
    /// counts every PollAsync call.
    /// </summary>
    private sealed class FakeRealtimeClient : IAccountRealtimeClient
    {
        public Func<IAsyncEnumerable<AccountRealtimeEvent>> Stream { get; init; } = () => Empty();
        public Func<string?, IReadOnlyList<AccountRealtimeEvent>> Poll { get; init; } = _ => [];
        public int PollCalls { get; private set; }

        public IAsyncEnumerable<AccountRealtimeEvent> SubscribeAsync(string accessToken, CancellationToken cancellationToken)
            => Stream();

        /// <summary>
        /// Only the cursor is handed to the test's Poll; the token and the page size are not looked
        /// at.
        /// </summary>
        public Task<IReadOnlyList<AccountRealtimeEvent>> PollAsync(string accessToken, string? cursor, int pageSize, CancellationToken cancellationToken)
        {
            PollCalls++;
            return Task.FromResult(Poll(cursor));
        }

        private static async IAsyncEnumerable<AccountRealtimeEvent> Empty()
        {
            await Task.CompletedTask;
            yield break;
        }
    }

    /// <summary>
    /// Task.Yield before each event keeps the enumeration from completing synchronously.
    /// </summary>
    private static async IAsyncEnumerable<AccountRealtimeEvent> Yield(params string[] ids)
    {
        foreach (var id in ids)
        {
            await Task.Yield();
            yield return Event(id);
        }
    }

    /// <summary>
    /// Yields the given events, then ends the stream with an HttpRequestException carrying
    /// ServiceUnavailable, the failure the sync is expected to answer by polling.
    /// </summary>
    private static async IAsyncEnumerable<AccountRealtimeEvent> Fail503(params string[] idsFirst)
    {
        foreach (var id in idsFirst)
        {
            await Task.Yield();
            yield return Event(id);
        }

        await Task.Yield();
        throw new HttpRequestException("unavailable", null, HttpStatusCode.ServiceUnavailable);
#pragma warning disable CS0162
        yield break;
#pragma warning restore CS0162
    }

    [Fact]
    public async Task Stream_DropsDuplicates_AndReloadsOnce()
    {
        var client = new FakeRealtimeClient { Stream = () => Yield("e1", "e1", "e2") };
        await using var sync = new AccountRealtimeSync(client, snapshotDebounce: TimeSpan.FromMilliseconds(50));
        var seen = new List<string>();
        var reloads = 0;
        var reloaded = new TaskCompletionSource();

        // A padded token is accepted, and with CancellationToken.None the call returns once the
        // three-event stream ends.
        await sync.RunAsync(" tok ", e => seen.Add(e.EventId), _ =>
        {
            Interlocked.Increment(ref reloads);
            reloaded.TrySetResult();
            return Task.CompletedTask;
        }, null, CancellationToken.None);

        // The second e1 never reaches the callback, because it repeats an id already seen.
        Assert.Equal(["e1", "e2"], seen);
        await reloaded.Task.WaitAsync(TimeSpan.FromSeconds(5));
        // This extra wait past the 50 ms debounce means a second reload, if one were queued, would
        // still be counted.
        await Task.Delay(200);
        Assert.Equal(1, reloads);
    }

    [Fact]
    public async Task Stream503_FallsBackToPolling()
    {
        using var cts = new CancellationTokenSource();
        FakeRealtimeClient? client = null;
        client = new FakeRealtimeClient
        {
            Stream = () => Fail503(),
            Poll = _ =>
            {
                // Cancelling inside the first poll stops the loop after one page. p1 is still
                // expected to reach the callback, so the page is delivered before the cancellation
                // ends RunAsync.
                cts.Cancel();
                return [Event("p1")];
            },
        };
        await using var sync = new AccountRealtimeSync(client, snapshotDebounce: TimeSpan.Zero);
        Exception? fallback = null;
        var seen = new List<string>();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            sync.RunAsync("tok", e => seen.Add(e.EventId), _ => Task.CompletedTask, ex => fallback = ex, cts.Token));

        Assert.IsType<HttpRequestException>(fallback);
        Assert.Equal(1, client.PollCalls);
        Assert.Equal(["p1"], seen);
    }

    [Fact]
    public async Task Polling_AfterStreamDrop_ResumesAfterTheLastStreamedEvent()
    {
        using var cts = new CancellationTokenSource();
        var cursors = new List<string?>();
        var client = new FakeRealtimeClient
        {
            Stream = () => Fail503("e1", "e2"),
            Poll = cursor =>
            {
                cursors.Add(cursor);
                // Trace: poll 1 gets cursor e2, the last streamed id, and returns e3. Poll 2 gets
                // e3 and returns nothing. Poll 3 still gets e3 and cancels. Any other cursor, such
                // as null, would get e1 and e2 again and show up as duplicates.
                if (cursors.Count == 3)
                {
                    cts.Cancel();
                }

                return cursor == "e2" ? [Event("e3")] : cursor == "e3" ? [] : [Event("e1"), Event("e2")];
            },
        };
        // A 1 ms poll interval keeps the three polls quick.
        await using var sync = new AccountRealtimeSync(client, snapshotDebounce: TimeSpan.Zero, pollInterval: TimeSpan.FromMilliseconds(1));
        var seen = new List<string>();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            sync.RunAsync("tok", e => seen.Add(e.EventId), _ => Task.CompletedTask, null, cts.Token));

        Assert.Equal(["e1", "e2", "e3"], seen);
        Assert.Equal(["e2", "e3", "e3"], cursors);
    }

    [Fact]
    public async Task BlankToken_AndBadSettings_AreRefused()
    {
        var client = new FakeRealtimeClient();
        await using var sync = new AccountRealtimeSync(client);
        var ex = await Assert.ThrowsAsync<ArgumentException>(() =>
            sync.RunAsync(" ", _ => { }, _ => Task.CompletedTask, null, CancellationToken.None));
        // StartsWith allows for text that ArgumentException adds after the message, such as a
        // parameter name.
        Assert.StartsWith("Access token is required.", ex.Message);

        // A zero poll interval and a zero page size are refused when the sync is built, not on the
        // first run.
        Assert.Throws<ArgumentOutOfRangeException>(() => new AccountRealtimeSync(client, pollInterval: TimeSpan.Zero));
        Assert.Throws<ArgumentOutOfRangeException>(() => new AccountRealtimeSync(client, pollPageSize: 0));
    }
}
