/*
 * Builds fixed-shape diagnostic log lines for stream reconnect, stream failure and minute
 * subscribe or unsubscribe events. Every builder formats with the invariant culture, so numbers
 * never pick up locale-specific separators.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class IndexMarketStreamDiagLogPresenter
{
    public const string ReconnectSkipNoTokenLog = "reconnect-skip reason=no-token";

    /// <summary>
    /// The fields are written as space-separated key=value pairs, and the reconnects count is a
    /// long.
    /// </summary>
    public static string BuildReconnectArmLog(int generation, int delayMs, long reconnects) =>
        string.Create(CultureInfo.InvariantCulture, $"reconnect-arm gen={generation} delayMs={delayMs} reconnects={reconnects}");

    public static string BuildReconnectStartLog(int generation) =>
        string.Create(CultureInfo.InvariantCulture, $"reconnect-start gen={generation}");

    public static string BuildReconnectFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"reconnect-fail: {message}");

    public static string BuildUnifiedStreamFailedLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"unified stream failed: {message}");

    public static string BuildUnsubscribeMinuteFailedLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"unsubscribe minute failed: {message}");

    /// <summary>
    /// The code and the message are inserted verbatim, with the message placed after the colon.
    /// </summary>
    public static string BuildSubscribeMinuteFailedLog(string code, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"subscribe minute failed code={code}: {message}");
}
