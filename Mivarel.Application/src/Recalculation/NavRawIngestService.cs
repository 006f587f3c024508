/*
 * Pulls raw NAV events for changed funds into the raw store and returns how many were stored.
 * Changes with a blank code are skipped, and the rest are grouped by trimmed code, ignoring case.
 * For each fund it reads the stored latest revision, then asks the increment source for pages
 * starting at page 1 from the earliest affected date. Each non-empty page is upserted and added to
 * the total, until the source reports no further page.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

/// <summary>
/// 原始事件增量入库：对每只变更基金，从本地最新 revision 起分页拉取增量事件并 upsert 到原始库。
/// </summary>
public sealed class NavRawIngestService
{
    public const int DefaultPageSize = 200;

    private readonly INavRawRepository _rawRepository;
    private readonly INavIncrementSource _incrementSource;
    private readonly int _pageSize;

    public NavRawIngestService(
        INavRawRepository rawRepository,
        INavIncrementSource incrementSource,
        int pageSize = DefaultPageSize)
    {
        _rawRepository = rawRepository ?? throw new ArgumentNullException(nameof(rawRepository));
        _incrementSource = incrementSource ?? throw new ArgumentNullException(nameof(incrementSource));
        // A zero or negative page size falls back to DefaultPageSize instead of failing.
        _pageSize = pageSize > 0 ? pageSize : DefaultPageSize;
    }

    /// <summary>
    /// Returns the number of raw events stored. Several changes of one fund are pulled once, from
    /// the earliest affected date.
    /// </summary>
    public async Task<int> IngestChangesAsync(IReadOnlyList<NavChangeRecord> changes, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(changes);
        var stored = 0;
        foreach (var fund in changes
                     .Where(change => !string.IsNullOrWhiteSpace(change.FundCode))
                     .GroupBy(change => change.FundCode.Trim(), StringComparer.OrdinalIgnoreCase))
        {
            cancellationToken.ThrowIfCancellationRequested();
            var fromDate = fund.Min(change => change.AffectedFromDate);
            // A null from the repository means no stored events, and it becomes revision 0.
            var sinceRevision = await _rawRepository.GetLatestRevisionAsync(fund.Key, cancellationToken) ?? 0;
            var pageNo = 1;
            while (true)
            {
                var batch = await _incrementSource.GetIncrementAsync(
                    new NavIncrementQuery(fund.Key, sinceRevision, fromDate, pageNo, _pageSize),
                    cancellationToken);
                if (batch.Events.Count > 0)
                {
                    await _rawRepository.UpsertRawEventsAsync(batch.Events, cancellationToken);
                    stored += batch.Events.Count;
                }

                // 非增量 fallback 无分页（NextPageNo 为 null）：一页即全部。
                if (!batch.HasMore || batch.NextPageNo is not int nextPageNo || nextPageNo <= pageNo)
                {
                    // Paging stops when HasMore is false, when NextPageNo is null, or when the
                    // next page is not greater than the current one, so a source that repeats or
                    // rewinds the page number cannot loop forever.
                    break;
                }

                pageNo = nextPageNo;
            }
        }

        return stored;
    }
}
