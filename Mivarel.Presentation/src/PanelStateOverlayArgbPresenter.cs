/*
 * Supplies ARGB tuples for overlay subtitle and border colors, returning the light pair when the
 * current typography theme is Light and the dark pair otherwise.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class PanelStateOverlayArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Subtitle => (0xFF, 0x8A, 0x92, 0xA0);

    public static (byte A, byte R, byte G, byte B) Border => (0xFF, 0x30, 0x34, 0x3B);

    public static (byte A, byte R, byte G, byte B) LightSubtitle => (0xFF, 0x5B, 0x65, 0x72);

    public static (byte A, byte R, byte G, byte B) LightBorder => (0xFF, 0xD5, 0xDB, 0xE3);

    /// <summary>
    /// Read on every Resolve call, so a theme change applies on the next call.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveSubtitle()
        => IsLight ? LightSubtitle : Subtitle;

    public static (byte A, byte R, byte G, byte B) ResolveBorder()
        => IsLight ? LightBorder : Border;
}
