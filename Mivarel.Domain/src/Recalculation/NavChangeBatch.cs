/*
 * One page of NAV changes, with a cursor and a more-pages flag.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record NavChangeBatch(
    string NextCursor,
    bool HasMore,
    IReadOnlyList<NavChangeRecord> Changes);
