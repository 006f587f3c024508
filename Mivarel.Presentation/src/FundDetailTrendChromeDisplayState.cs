/*
 * Tracks display toggles for the trend chart. CapturePercentModeForSplice must run before splicing
 * starts; otherwise PercentModeBeforeSplice still holds its default of false. While spliced series
 * exist, the captured mode is persisted instead of the mode in effect during the overlay.
 */
namespace Mivarel.Presentation;

public sealed class FundDetailTrendChromeDisplayState
{
    public bool PercentMode { get; set; }

    public bool PercentModeBeforeSplice { get; set; }

    public bool HideRightPane { get; set; }

    public bool HideBottomInfo { get; set; }

    public void CapturePercentModeForSplice()
    {
        PercentModeBeforeSplice = PercentMode;
    }

    public void RestorePercentModeFromSplice()
    {
        PercentMode = PercentModeBeforeSplice;
    }

    public bool ResolvePercentModeForPersist(bool hasSpliceSeries)
    {
        return hasSpliceSeries ? PercentModeBeforeSplice : PercentMode;
    }
}
