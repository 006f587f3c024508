/*
 * Formats the runtime diagnostic lines for range context-menu pointer, flyout and chip-layout
 * events, each as plain text in the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Runtime diagnostics for richtextbox range context-menu spike (Mivarel.Windows App).
/// </summary>
public static class IndexRangeDiagLogPresenter
{
    public static string BuildBeginPointerDownFocusFailedLog(string target) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"BeginPointerDown focus failed target={target}");

    /// <summary>
    /// Positions use F0, so they print rounded to whole units; for example, 12.6 is written as 13.
    /// </summary>
    public static string BuildShowRangeContextFlyoutLog(
        string target,
        bool isOpenBefore,
        double posX,
        double posY) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"ShowRangeContextFlyout target={target} isOpenBefore={isOpenBefore} pos=({posX:F0},{posY:F0})");

    public static string BuildContextRequestedLog(string target, double posX, double posY) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"ContextRequested target={target} pos=({posX:F0},{posY:F0})");

    /// <summary>
    /// The chip's width, right-hand limit, chip width and computed left edge all print together
    /// with F0, so the values can be checked against each other in one line.
    /// </summary>
    public static string BuildChipLayoutLog(double width, double safeRight, double chipW, double left) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"chip width={width:F0} safeRight={safeRight:F0} chipW={chipW:F0} left={left:F0}");
}
