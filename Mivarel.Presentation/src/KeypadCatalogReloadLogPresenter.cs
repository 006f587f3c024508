/*
 * Builds the keypad-catalog partial-reload diagnostic lines: a fixed skip line plus ok and fail
 * lines that carry the active version.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 局部重载 UI / startup 诊断行（纯文案，无 IO）。
/// </summary>
public static class KeypadCatalogReloadLogPresenter
{
    public const string SkipNoActiveLog = "keypad-catalog-reload skip reason=no-active";

    public static string BuildOkLog(string activeVersion) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"keypad-catalog-reload ok active={activeVersion}");

    /// <summary>
    /// The reason is appended last and unescaped, so any spaces in it run to the end of the line.
    /// </summary>
    public static string BuildFailLog(string activeVersion, string reason) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"keypad-catalog-reload fail active={activeVersion} reason={reason}");
}
