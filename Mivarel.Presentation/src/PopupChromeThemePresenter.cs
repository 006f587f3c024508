using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Boja/tema za Popup + detail shell chrome.</summary>
public static class PopupChromeThemePresenter
{
    /// <summary>
    /// Every mode other than Light, including any system or default mode, becomes Dark.
    /// </summary>
    public static UiThemeMode Normalize(UiThemeMode theme) =>
        theme == UiThemeMode.Light ? UiThemeMode.Light : UiThemeMode.Dark;

    /// <summary>Windows <c>ElementTheme</c>: Light=1, Dark=2 — bez zavisnosti od WinUI tipa.</summary>
    public static UiThemeMode NormalizeFromElementThemeOrdinal(int elementThemeOrdinal) =>
        Normalize(elementThemeOrdinal == 1 ? UiThemeMode.Light : UiThemeMode.Dark);

    /// <summary>
    /// Only an explicit Light counts as light.
    /// </summary>
    public static bool IsLight(UiThemeMode theme) => Normalize(theme) == UiThemeMode.Light;
}
