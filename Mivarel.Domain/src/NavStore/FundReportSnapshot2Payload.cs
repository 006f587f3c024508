namespace Mivarel.Domain.NavStore;

/// <summary>
/// One snapshot-2 response: the latest row of every fund in the requested universe.
/// </summary>
public sealed record FundReportSnapshot2Payload(IReadOnlyList<FundReportSnapshot2Item> Items);
