namespace Mivarel.Presentation;

/// <summary>
/// Trend-chart render gate.
/// </summary>
public enum FundDetailTrendRenderDecision
{
    Draw,
    ShowPlaceholder,
    SkipHidden,
    DeferUntilLaidOut
}
