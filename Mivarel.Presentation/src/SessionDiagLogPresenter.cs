/*
 * Builds session diagnostic lines for an ended watch stream, a failed poll check and a kick. Each
 * line is a fixed prefix plus the given text, formatted under invariant culture.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 会话诊断文案。
/// </summary>
public static class SessionDiagLogPresenter
{
    public static string BuildWatchStreamEndedLog(string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"watch stream ended: {message}");

    public static string BuildPollCheckFailedLog(string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"poll check failed: {message}");

    public static string BuildKickedLog(string text)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"kicked: {text}");
}
