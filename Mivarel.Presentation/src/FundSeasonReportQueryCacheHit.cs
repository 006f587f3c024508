namespace Mivarel.Presentation;

/// <summary>
/// Season-report query cache classification.
/// </summary>
public enum FundSeasonReportQueryCacheHit
{
    Miss,
    Fresh,
    Stale
}
