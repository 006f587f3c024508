namespace Mivarel.Application.Funds;

/// <summary>
/// 异动估值报表抓取结果；<see cref="Unchanged"/> 为 true 时表示 HTTP 304 未变更，<see cref="Snapshot"/> 为 null。
/// </summary>
public sealed record FundGuZhiReportFetchResult(bool Unchanged, FundGuZhiReportSnapshot? Snapshot);
