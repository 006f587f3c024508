/*
 * Decides whether a context flyout may be shown. It allows one show per input cycle, using a flag
 * owned by the caller, and skips a flyout that is already open. Nothing here clears the flag.
 */
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Pointer right-click opens one menu per input cycle; an already-open menu is not shown again.
/// </summary>
public static class ContextFlyoutOpenGate
{
    /// <summary>
    /// Test-and-set on the caller's flag. The first call in a cycle returns true and sets it, and
    /// later calls return false until the caller resets it.
    /// </summary>
    public static bool TryAcquireInputCycle(ref bool handledOrShownThisInputCycle)
    {
        if (handledOrShownThisInputCycle)
        {
            return false;
        }

        handledOrShownThisInputCycle = true;
        return true;
    }

    public static ContextFlyoutOpenDecision DecideShow(bool flyoutIsOpen)
    {
        return flyoutIsOpen ? ContextFlyoutOpenDecision.SkipAlreadyOpen : ContextFlyoutOpenDecision.Show;
    }

    /// <summary>
    /// Only reads the flag. A repeat in the same input cycle takes precedence over the already-open
    /// check.
    /// </summary>
    public static ContextFlyoutOpenDecision Decide(
        bool handledOrShownThisInputCycle,
        bool flyoutIsOpen)
    {
        if (handledOrShownThisInputCycle)
        {
            return ContextFlyoutOpenDecision.SkipDuplicateInputCycle;
        }

        return DecideShow(flyoutIsOpen);
    }
}
