/*
 * Supplies ARGB tuples for named UI colors. White and Transparent are fixed, while Gray and Ink
 * switch to their Light variants when the current theme is Light.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class NamedUiColorArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) White => (255, 255, 255, 255);
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);
    public static (byte A, byte R, byte G, byte B) Gray => (255, 128, 128, 128);
    public static (byte A, byte R, byte G, byte B) LightGray => (255, 91, 101, 114);
    public static (byte A, byte R, byte G, byte B) LightInk => (255, 26, 31, 38);
    /// <summary>
    /// Read on every call, so a theme change applies to the next Resolve call without caching.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveWhite() => White;
    public static (byte A, byte R, byte G, byte B) ResolveTransparent() => Transparent;
    public static (byte A, byte R, byte G, byte B) ResolveGray() => IsLight ? LightGray : Gray;
    public static (byte A, byte R, byte G, byte B) ResolveInk() => IsLight ? LightInk : White;
}
