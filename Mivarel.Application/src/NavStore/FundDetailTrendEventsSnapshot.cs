/*
 * Groups dividend and split event lists into one immutable record.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

public sealed record FundDetailTrendEventsSnapshot(
    IReadOnlyList<FundDividendEventRow> Dividends,
    IReadOnlyList<FundSplitEventRow> Splits)
{
    /// <summary>
    /// A single shared instance holding two empty arrays, used when there are no events.
    /// </summary>
    public static FundDetailTrendEventsSnapshot Empty { get; } = new(
        Array.Empty<FundDividendEventRow>(),
        Array.Empty<FundSplitEventRow>());
}
