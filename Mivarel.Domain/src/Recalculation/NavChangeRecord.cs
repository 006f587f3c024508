/*
 * One fund's NAV change, marking the earliest affected date; Revision defaults to 0.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record NavChangeRecord(
    string FundCode,
    DateOnly AffectedFromDate,
    NavChangeType ChangeType,
    DateTimeOffset ChangedAt,
    int Revision = 0);
