namespace Mivarel.Presentation;

/// <summary>
/// Kind of institutional-holdings insight paragraph.
/// </summary>
public enum HoldingsInsightKind
{
    Quarter,
    Range,
    PpUp,
    PpDown
}
