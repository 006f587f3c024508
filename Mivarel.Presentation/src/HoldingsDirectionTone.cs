namespace Mivarel.Presentation;

/// <summary>
/// Colour direction of a holdings change cell.
/// </summary>
public enum HoldingsDirectionTone
{
    Neutral,
    Up,
    Down
}
