/*
 * Converts the overlay table alignment enum into WPF alignment names, and fund-rating alignment
 * into that enum, falling back to Left.
 */
namespace Mivarel.Presentation;

public static class ChromeOverlayAlignPresenter
{
    public static string ToHorizontalAlignmentName(ChromeOverlayTableAlign align) =>
        align switch
        {
            ChromeOverlayTableAlign.Center => "Center",
            ChromeOverlayTableAlign.Right => "Right",
            _ => "Left",
        };

    /// <summary>
    /// WPF HorizontalAlignment and TextAlignment share the names Left, Center and Right, so one
    /// mapping serves both.
    /// </summary>
    public static string ToTextAlignmentName(ChromeOverlayTableAlign align) =>
        ToHorizontalAlignmentName(align);

    public static ChromeOverlayTableAlign FromFundRatingAlign(FundRatingTextAlignment align) =>
        align switch
        {
            FundRatingTextAlignment.Center => ChromeOverlayTableAlign.Center,
            FundRatingTextAlignment.Right => ChromeOverlayTableAlign.Right,
            _ => ChromeOverlayTableAlign.Left,
        };
}
