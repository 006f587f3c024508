/*
 * Runs one pass of incremental sync. It reads the stored cursor, fetches the changes after it,
 * optionally ingests them raw, recalculates the affected funds and only then saves the next
 * cursor. The cursor store is the only state carried between passes, and it is written last. So a
 * pass that throws at any earlier step, or reports no affected funds, leaves the cursor in place
 * and the same changes are fetched again. The two records describe a paged batch and the query
 * parameters for one page.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavIncrementSyncOrchestrator
{
    Task<int> SyncOnceAsync(DateOnly latestTradeDate, CancellationToken cancellationToken);
}

/// <param name="HasMore">VPS 端是否还有下一页</param>
/// <param name="NextPageNo">非增量 fallback 无分页，为 null</param>
public sealed record NavIncrementBatch(
    bool HasMore,
    int? NextPageNo,
    IReadOnlyList<FundNavRawEvent> Events);

public sealed record NavIncrementQuery(
    string FundCode,
    int SinceRevision,
    DateOnly FromDate,
    int PageNo,
    int PageSize);

public sealed class NavIncrementSyncOrchestrator : INavIncrementSyncOrchestrator
{
    private readonly INavChangeSource _changeSource;
    private readonly INavIncrementCursorStore _cursorStore;
    private readonly NavRecalcSyncService _syncService;
    private readonly NavRawIngestService? _rawIngestService;

    public NavIncrementSyncOrchestrator(
        INavChangeSource changeSource,
        INavIncrementCursorStore cursorStore,
        NavRecalcSyncService syncService,
        NavRawIngestService? rawIngestService = null)
    {
        _changeSource = changeSource ?? throw new ArgumentNullException(nameof(changeSource));
        _cursorStore = cursorStore ?? throw new ArgumentNullException(nameof(cursorStore));
        _syncService = syncService ?? throw new ArgumentNullException(nameof(syncService));
        _rawIngestService = rawIngestService;
    }

    /// <summary>
    /// The count comes straight from SyncChangedFundsAsync. A result of 0 means either that no
    /// changes arrived or that nothing was recalculated, and the caller cannot tell which.
    /// </summary>
    public async Task<int> SyncOnceAsync(DateOnly latestTradeDate, CancellationToken cancellationToken)
    {
        var cursor = await _cursorStore.GetCursorAsync(cancellationToken);
        var batch = await _changeSource.GetChangesAsync(cursor, cancellationToken);
        if (batch.Changes.Count == 0)
        {
            return 0;
        }

        // Raw ingest is optional. It runs before recalculation, so the changes are recorded even
        // when recalculation later reports 0.
        if (_rawIngestService is not null)
        {
            await _rawIngestService.IngestChangesAsync(batch.Changes, cancellationToken);
        }

        var affectedFunds = await _syncService.SyncChangedFundsAsync(
            batch.Changes,
            latestTradeDate,
            cancellationToken);

        // 重算失败时跳过游标推进：下轮重放同批变更
        if (affectedFunds <= 0)
        {
            return 0;
        }

        // A blank next cursor leaves the stored cursor unchanged while the affected count is still
        // returned.
        if (!string.IsNullOrWhiteSpace(batch.NextCursor))
        {
            await _cursorStore.SaveCursorAsync(batch.NextCursor!, cancellationToken);
        }

        return affectedFunds;
    }
}
