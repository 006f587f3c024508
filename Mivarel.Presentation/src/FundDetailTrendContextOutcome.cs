namespace Mivarel.Presentation;

/// <summary>
/// Result of the trend-chart context-menu gate.
/// </summary>
public enum FundDetailTrendContextOutcome
{
    Suppress,
    ShowMenu,
    PromptSelection
}
