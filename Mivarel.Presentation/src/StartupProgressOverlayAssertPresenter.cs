/*
 * Decides whether the startup progress overlay must be forced to Collapsed before handoff, and
 * builds the warning log line for that case with the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class StartupProgressOverlayAssertPresenter
{
    public static bool NeedsForceCollapse(bool isCollapsed)
        => isCollapsed is not true;

    public static string BuildForceCollapseWarnLog(string isoNow, string caller)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"[{isoNow}] [truth-assert] MainStartupProgressOverlay still Visible before handoff (caller={caller}); forcing Collapsed to honor handoff invariant (F3 residue guard)");
}
