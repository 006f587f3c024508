namespace Mivarel.Presentation;

/// <summary>
/// Category of the research-report panel.
/// </summary>
public enum ResearchReportPanelCategory
{
    NewFundReview
}
