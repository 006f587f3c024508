namespace Mivarel.Presentation;

/// <summary>
/// Where a splice candidate is taken from.
/// </summary>
public enum FundSpliceAddSource
{
    None,
    Keypad,
    Tree
}
