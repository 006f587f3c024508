namespace Mivarel.Presentation;

/// <summary>
/// Kind of bottom-panel content snapshot.
/// </summary>
public enum FundDetailBottomInfoContentKind
{
    Overview,
    KeyValue,
    Message,
    ManagerCards,
    Table
}
