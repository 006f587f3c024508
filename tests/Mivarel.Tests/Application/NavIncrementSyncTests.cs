/*
 * Tests for one round of incremental NAV sync. Ports is a single in-memory fake that implements
 * every port the orchestrator and its two services need, and it records each call in public lists
 * so tests can assert on them. A round reads the stored cursor, fetches the changes, ingests raw
 * pages, runs the adjusted-NAV recalculation and marks the task. It saves the new cursor only when
 * the round succeeds, so a failure keeps the old cursor.
 */
using Mivarel.Application.Recalculation;
using Mivarel.Domain.Recalculation;

namespace Mivarel.Tests;

public class NavIncrementSyncTests
{
    /// <summary>In-memory stand-ins for the ports the caller hands in.</summary>
    private sealed class Ports : INavChangeSource, INavIncrementCursorStore, INavRawRepository, INavIncrementSource,
        IRecalcTaskRepository, INavAdjustedRepository
    {
        /// <summary>
        /// The default batch has an empty cursor and no records, which is what
        /// EmptyBatch_DoesNothing relies on.
        /// </summary>
        public NavChangeBatch Batch = new("", false, Array.Empty<NavChangeRecord>());
        /// <summary>
        /// Starts at "c1" so tests can check both which cursor was requested and whether it was
        /// replaced.
        /// </summary>
        public string? Cursor = "c1";
        public string? RequestedCursor;
        public readonly List<FundNavRawEvent> Raw = new();
        public readonly Dictionary<int, NavIncrementBatch> Pages = new();
        public readonly List<NavIncrementQuery> Queries = new();
        public readonly List<NavRecalcTask> Tasks = new();
        public readonly List<string> Marks = new();
        public readonly List<FundNavAdjustedRow> Adjusted = new();
        public FundAdjCheckpoint? Checkpoint;
        public bool FailRawList;

        /// <summary>
        /// Saves the cursor it was asked with, so a test can tell which cursor the orchestrator
        /// read before fetching changes.
        /// </summary>
        public Task<NavChangeBatch> GetChangesAsync(string? cursor, CancellationToken ct) { RequestedCursor = cursor; return Task.FromResult(Batch); }
        public Task<string?> GetCursorAsync(CancellationToken ct) => Task.FromResult(Cursor);
        public Task SaveCursorAsync(string cursor, CancellationToken ct) { Cursor = cursor; return Task.CompletedTask; }
        /// <summary>
        /// The latest revision is derived from whatever raw events are held, and is null when there
        /// are none.
        /// </summary>
        public Task<int?> GetLatestRevisionAsync(string fundCode, CancellationToken ct) => Task.FromResult<int?>(Raw.Count == 0 ? null : Raw.Max(e => e.SourceRevision));
        public Task UpsertRawEventsAsync(IEnumerable<FundNavRawEvent> events, CancellationToken ct) { Raw.AddRange(events); return Task.CompletedTask; }
        /// <summary>
        /// With FailRawList set, the read throws before any rows are returned, which drives the
        /// recalculation failure path.
        /// </summary>
        public Task<IReadOnlyList<FundNavRawEvent>> ListRawEventsAsync(string fundCode, DateOnly fromDate, DateOnly toDate, CancellationToken ct)
            => FailRawList ? throw new IOException("raw store down")
                : Task.FromResult<IReadOnlyList<FundNavRawEvent>>(Raw.Where(e => e.FundCode == fundCode && e.TradeDate >= fromDate && e.TradeDate <= toDate).ToList());
        /// <summary>
        /// Pages is indexed by page number, so a request for a page the test did not set up throws
        /// KeyNotFoundException. Paging must therefore stop when a batch says there is no next
        /// page.
        /// </summary>
        public Task<NavIncrementBatch> GetIncrementAsync(NavIncrementQuery query, CancellationToken ct) { Queries.Add(query); return Task.FromResult(Pages[query.PageNo]); }
        public Task UpsertTasksAsync(IEnumerable<NavRecalcTask> tasks, CancellationToken ct) { Tasks.AddRange(tasks); return Task.CompletedTask; }
        /// <summary>
        /// No queued task is ever offered, so only tasks created during the round are processed.
        /// </summary>
        public Task<NavRecalcTask?> TryAcquireNextPendingTaskAsync(CancellationToken ct) => Task.FromResult<NavRecalcTask?>(null);
        public Task MarkCompletedAsync(string fundCode, int targetRevision, DateOnly progressDate, CancellationToken ct) { Marks.Add($"done {fundCode} r{targetRevision} {progressDate:yyyyMMdd}"); return Task.CompletedTask; }
        public Task MarkFailedAsync(string fundCode, int targetRevision, string error, CancellationToken ct) { Marks.Add($"failed {fundCode} {error}"); return Task.CompletedTask; }
        public Task UpsertAdjustedRowsAsync(IEnumerable<FundNavAdjustedRow> rows, CancellationToken ct) { Adjusted.AddRange(rows); return Task.CompletedTask; }
        public Task UpsertCheckpointAsync(FundAdjCheckpoint checkpoint, CancellationToken ct) { Checkpoint = checkpoint; return Task.CompletedTask; }

        /// <summary>
        /// The same fake is passed for every port, so raw events written by ingest are visible to
        /// the recalculation reads.
        /// </summary>
        public NavIncrementSyncOrchestrator Orchestrator()
            => new(this, this, new NavRecalcSyncService(this, this, this), new NavRawIngestService(this, this));
    }

    /// <summary>
    /// Fund 000001 in January 2024. A positive dividend switches the event type to "DIVIDEND";
    /// otherwise it is "NAV".
    /// </summary>
    private static FundNavRawEvent Nav(int day, double unit, double dividend = 0d, int rev = 1)
        => new("000001", new DateOnly(2024, 1, day), unit, null, dividend, 1d, dividend > 0 ? "DIVIDEND" : "NAV", rev, DateTimeOffset.UnixEpoch);

    /// <summary>
    /// The stored raw history holds day 2 at revision 1. The change batch lists day 4 (revision 3)
    /// before day 3 (revision 2), and the increment source serves them over two pages.
    /// </summary>
    private static Ports OneChangedFund()
    {
        var ports = new Ports();
        ports.Raw.Add(Nav(2, 1.00));
        ports.Batch = new NavChangeBatch("c2", false, new[]
        {
            new NavChangeRecord("000001", new DateOnly(2024, 1, 4), NavChangeType.Nav, DateTimeOffset.UnixEpoch, 3),
            new NavChangeRecord("000001", new DateOnly(2024, 1, 3), NavChangeType.Dividend, DateTimeOffset.UnixEpoch, 2),
        });
        ports.Pages[1] = new NavIncrementBatch(true, 2, new[] { Nav(3, 0.95, 0.10, 2) });
        ports.Pages[2] = new NavIncrementBatch(false, null, new[] { Nav(4, 0.99, rev: 3) });
        return ports;
    }

    [Fact]
    public async Task OneRound_IngestsPages_RecalculatesAdjustedNav_AndAdvancesCursor()
    {
        var ports = OneChangedFund();

        var affected = await ports.Orchestrator().SyncOnceAsync(new DateOnly(2024, 1, 5), CancellationToken.None);

        Assert.Equal(1, affected);
        Assert.Equal("c1", ports.RequestedCursor);
        Assert.Equal("c2", ports.Cursor);
        // Both pages carry SinceRevision 1, the revision held before this round, and FromDate
        // January 3, the earliest changed date even though it came second in the batch.
        Assert.Equal(new[] { 1, 2 }, ports.Queries.Select(q => q.PageNo));
        Assert.All(ports.Queries, q => Assert.Equal((1, new DateOnly(2024, 1, 3)), (q.SinceRevision, q.FromDate)));
        var task = Assert.Single(ports.Tasks);
        // The task spans from the earliest change to the as-of date passed in (January 5) and
        // targets the highest change revision, 3.
        Assert.Equal((new DateOnly(2024, 1, 3), new DateOnly(2024, 1, 5), 3), (task.RecalcFromDate, task.RecalcToDate, task.TargetRevision));
        // Ex-dividend 0.10 on 0.95: factor 1.05/0.95, so adj 1.05 then 0.99 × 1.05/0.95 = 1.094211.
        Assert.Equal(new[] { (3, 1.05), (4, 1.094211) }, ports.Adjusted.Select(r => (r.TradeDate.Day, r.AdjNav)));
        // The checkpoint and the completion mark use January 4, the last day that has data, not
        // the January 5 as-of date.
        Assert.Equal((new DateOnly(2024, 1, 4), 1.094211), (ports.Checkpoint!.CheckpointDate, ports.Checkpoint.AdjNav));
        Assert.Equal(new[] { "done 000001 r3 20240104" }, ports.Marks);
    }

    [Fact]
    public async Task FailedRecalculation_MarksTaskFailed_AndKeepsCursor()
    {
        var ports = OneChangedFund();
        // The raw-store read throws during recalculation, after the pages have been fetched.
        ports.FailRawList = true;

        var affected = await ports.Orchestrator().SyncOnceAsync(new DateOnly(2024, 1, 5), CancellationToken.None);

        // The exception does not escape SyncOnceAsync. The fund is not counted, the cursor stays
        // "c1", and the failure mark carries the exception message.
        Assert.Equal(0, affected);
        Assert.Equal("c1", ports.Cursor);
        Assert.Equal(new[] { "failed 000001 raw store down" }, ports.Marks);
        Assert.Empty(ports.Adjusted);
    }

    [Fact]
    public async Task EmptyBatch_DoesNothing()
    {
        var ports = new Ports();

        // With no change records, nothing is queried or queued and the cursor is left as it was.
        Assert.Equal(0, await ports.Orchestrator().SyncOnceAsync(new DateOnly(2024, 1, 5), CancellationToken.None));
        Assert.Equal("c1", ports.Cursor);
        Assert.Empty(ports.Queries);
        Assert.Empty(ports.Tasks);
    }
}
