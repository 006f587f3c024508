/*
 * Supplies overlay grid-line and transparent colors as RGBA byte tuples, choosing the light grid
 * line when the current theme is Light.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class ChromeOverlayGridArgbPresenter
{
    public static (byte R, byte G, byte B, byte A) GridLine => (48, 52, 59, 255);

    public static (byte R, byte G, byte B, byte A) Transparent => (0, 0, 0, 0);

    public static (byte R, byte G, byte B, byte A) LightGridLine => (213, 219, 227, 255);

    /// <summary>
    /// Read on every call, so a theme switch takes effect on the next ResolveGridLine.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte R, byte G, byte B, byte A) ResolveGridLine() =>
        IsLight ? LightGridLine : GridLine;

    public static (byte R, byte G, byte B, byte A) ResolveTransparent() => Transparent;
}
