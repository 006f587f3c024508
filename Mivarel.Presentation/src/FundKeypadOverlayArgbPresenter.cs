/*
 * Holds the keypad overlay colors as toolkit-neutral (A, R, G, B) byte tuples in a dark set and a
 * light set. For each call it picks between the two sets from the current UI theme. Each UI layer
 * builds its own brush from the same four bytes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Avalonia uses #AARRGGBB; WPF uses Color.FromArgb(A,R,G,B). Single ARGB source.</summary>
public static class FundKeypadOverlayArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Accent => (255, 14, 137, 216);
    public static (byte A, byte R, byte G, byte B) SelectedBg => (255, 18, 49, 73);
    public static (byte A, byte R, byte G, byte B) HoverBg => (255, 38, 40, 45);
    /// <summary>
    /// Alpha 0 makes this fully transparent whatever the color channels hold. It is the only color
    /// with no light-theme variant.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);
    public static (byte A, byte R, byte G, byte B) CodeFg => (255, 234, 246, 255);
    public static (byte A, byte R, byte G, byte B) NameFg => (255, 216, 222, 232);
    public static (byte A, byte R, byte G, byte B) MetaFg => (255, 154, 163, 178);

    // Light theme — mirrors ApplicationLightTheme FundKeypad* tokens.
    public static (byte A, byte R, byte G, byte B) LightAccent => (255, 14, 137, 216);
    public static (byte A, byte R, byte G, byte B) LightSelectedBg => (255, 214, 236, 250);
    public static (byte A, byte R, byte G, byte B) LightHoverBg => (255, 226, 231, 238);
    public static (byte A, byte R, byte G, byte B) LightCodeFg => (255, 26, 31, 38);
    public static (byte A, byte R, byte G, byte B) LightNameFg => (255, 15, 76, 129);
    public static (byte A, byte R, byte G, byte B) LightMetaFg => (255, 91, 101, 114);

    /// <summary>
    /// This is re-read on every Resolve call rather than cached, so a theme switch takes effect on
    /// the next lookup.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// LightAccent carries the same bytes as Accent, so the accent is identical in both themes even
    /// though the lookup still branches.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveAccent() => IsLight ? LightAccent : Accent;
    public static (byte A, byte R, byte G, byte B) ResolveSelectedBg() => IsLight ? LightSelectedBg : SelectedBg;
    public static (byte A, byte R, byte G, byte B) ResolveHoverBg() => IsLight ? LightHoverBg : HoverBg;
    public static (byte A, byte R, byte G, byte B) ResolveTransparent() => Transparent;
    public static (byte A, byte R, byte G, byte B) ResolveCodeFg() => IsLight ? LightCodeFg : CodeFg;
    public static (byte A, byte R, byte G, byte B) ResolveNameFg() => IsLight ? LightNameFg : NameFg;
    public static (byte A, byte R, byte G, byte B) ResolveMetaFg() => IsLight ? LightMetaFg : MetaFg;
}
