/*
 * Declares storage of raw fund NAV events: upserting them, listing one fund's events between two
 * dates, and reading the fund's latest revision, which may be null.
 */
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

public interface INavRawRepository
{
    Task<int?> GetLatestRevisionAsync(string fundCode, CancellationToken cancellationToken);

    Task UpsertRawEventsAsync(IEnumerable<FundNavRawEvent> events, CancellationToken cancellationToken);

    Task<IReadOnlyList<FundNavRawEvent>> ListRawEventsAsync(
        string fundCode,
        DateOnly fromDate,
        DateOnly toDate,
        CancellationToken cancellationToken);
}
