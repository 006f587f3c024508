/*
 * Request and result records passed between the account write service and its API client.
 */
namespace Mivarel.Application.Accounts;

public sealed record AccountWriteRequest(
    string RequestId,
    string FundCode,
    string FundName,
    IReadOnlyDictionary<string, string>? ExtraPayload = null);

public sealed record AccountWriteResult(
    bool Accepted,
    string TraceId,
    string SnapshotVersion,
    string Message);
