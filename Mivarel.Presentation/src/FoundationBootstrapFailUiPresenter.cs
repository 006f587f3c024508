/*
 * Picks the UI response to a failed foundation bootstrap: a shown progress overlay takes
 * precedence and becomes blocking; otherwise the warm view is restored only when both latest and
 * money sources exist, and with either missing nothing happens.
 */
namespace Mivarel.Presentation;

public static class FoundationBootstrapFailUiPresenter
{
    public static FoundationBootstrapFailUiAction Resolve(bool showProgressOverlay, bool latestHasSource, bool moneyHasSource)
    {
        if (showProgressOverlay)
        {
            return FoundationBootstrapFailUiAction.ShowBlockingOverlay;
        }

        if (latestHasSource && moneyHasSource)
        {
            return FoundationBootstrapFailUiAction.RestoreWarmFromExisting;
        }

        return FoundationBootstrapFailUiAction.None;
    }

    public static string BuildFailLog(string failureReason, bool quiet)
        => $"foundation-bootstrap fail reason={failureReason} quiet={quiet}";
}
