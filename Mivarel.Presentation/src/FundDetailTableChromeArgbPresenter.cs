/*
 * Supplies fixed ARGB tuples for table chrome in a dark set and a light set. Each Resolve method
 * picks the light tuple when the current typography theme is Light and the dark one otherwise.
 * Transparent is the same in both themes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailTableChromeArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Zebra => (0xFF, 0x23, 0x26, 0x2C);

    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);

    public static (byte A, byte R, byte G, byte B) GridLine => (0xFF, 0x3A, 0x3F, 0x46);

    public static (byte A, byte R, byte G, byte B) MutedFg => (0xFF, 0xA0, 0xA8, 0xB4);

    public static (byte A, byte R, byte G, byte B) LightZebra => (0xFF, 0xF7, 0xF8, 0xFA);

    public static (byte A, byte R, byte G, byte B) LightGridLine => (0xFF, 0xD5, 0xDB, 0xE3);

    public static (byte A, byte R, byte G, byte B) LightMutedFg => (0xFF, 0x5B, 0x65, 0x72);

    /// <summary>
    /// The theme is read on every call rather than cached, so a theme switch takes effect on the
    /// next Resolve call.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveZebra()
    {
        return IsLight ? LightZebra : Zebra;
    }

    public static (byte A, byte R, byte G, byte B) ResolveTransparent()
    {
        return Transparent;
    }

    public static (byte A, byte R, byte G, byte B) ResolveGridLine()
    {
        return IsLight ? LightGridLine : GridLine;
    }

    public static (byte A, byte R, byte G, byte B) ResolveMutedFg()
    {
        return IsLight ? LightMutedFg : MutedFg;
    }
}
