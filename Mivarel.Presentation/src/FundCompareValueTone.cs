namespace Mivarel.Presentation;

/// <summary>
/// Up/down/neutral colouring of values in the fund-compare matrix.
/// </summary>
public enum FundCompareValueTone
{
    Neutral,
    Up,
    Down
}
