/*
 * Builds one-line diagnostic messages in key=value form for the vertical scroll rail's attach and
 * visibility events.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>纵向滚动 rail 诊断日志文案（ring buffer 验证）。</summary>
public static class VerticalScrollRailDiagLogPresenter
{
    /// <summary>
    /// string.Create with the invariant culture keeps the numbers free of culture-specific
    /// separators. F0 rounds sizes to whole units, and X8 prints the hash as eight uppercase hex
    /// digits, so 255 appears as 000000FF.
    /// </summary>
    public static string BuildAttachLog(
        double rowStep,
        bool allowShow,
        bool hideUntilInteraction,
        string hostName,
        double extent,
        double viewport,
        string targetName,
        int targetHash)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"attach step={rowStep:F0} allow={allowShow} hideUntilIx={hideUntilInteraction} host={hostName} extent={extent:F0} viewport={viewport:F0} target={targetName}#{targetHash:X8}");

    /// <summary>
    /// canScroll is written as 'visible' or 'collapsed', while the other booleans print as True or
    /// False.
    /// </summary>
    public static string BuildVisibilityLog(
        bool canScroll,
        bool allowShow,
        double extent,
        double viewport,
        string targetName,
        int targetHash)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"visibility={(canScroll ? "visible" : "collapsed")} allow={allowShow} extent={extent:F0} viewport={viewport:F0} target={targetName}#{targetHash:X8}");
}
