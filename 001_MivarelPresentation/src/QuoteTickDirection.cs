namespace Mivarel.Presentation;

/// <summary>
/// Direction of the last quote tick against its reference; Flat (0) is no change.
/// </summary>
public enum QuoteTickDirection
{
    Flat,
    Up,
    Down
}
