/*
 * Chooses how foundation bootstrap starts and formats its handoff logs. Resolve returns
 * UsePendingHandoff only when the preload succeeded and a warm pair exists; if either is false,
 * for example a successful preload without a warm pair, it returns RunColdBootstrap.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FoundationBootstrapEntryPresenter
{
    public static FoundationBootstrapEntryAction Resolve(bool preloadedSucceeded, bool hasWarmPair)
    {
        if (!preloadedSucceeded || !hasWarmPair)
        {
            return FoundationBootstrapEntryAction.RunColdBootstrap;
        }

        return FoundationBootstrapEntryAction.UsePendingHandoff;
    }

    public static string BuildHandoffUiReadyLog(string isoNow, int pendingEpoch)
        => string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] handoff-ui-ready pending-bind epoch={pendingEpoch}");

    public static string BuildHandoffOkNavStoreLog(int companies, int names, int meta)
        => string.Create(CultureInfo.InvariantCulture, $"foundation-bootstrap handoff ok companies={companies} names={names} meta={meta}");
}
