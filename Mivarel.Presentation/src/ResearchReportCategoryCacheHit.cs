namespace Mivarel.Presentation;

/// <summary>
/// Research-report category cache classification.
/// </summary>
public enum ResearchReportCategoryCacheHit
{
    Miss,
    Fresh,
    Stale
}
