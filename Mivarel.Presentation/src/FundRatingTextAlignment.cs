namespace Mivarel.Presentation;

/// <summary>
/// Cell text alignment for rating-list columns.
/// </summary>
public enum FundRatingTextAlignment
{
    Left,
    Center,
    Right
}
