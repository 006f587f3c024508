/*
 * Supplies fallback colours as (A, R, G, B) byte tuples for use when a theme brush key is missing.
 * There is a dark set of properties and a Light-prefixed set, and each Resolve method picks
 * between them. Each Resolve method checks IsLight, so only UiThemeMode.Light gets the light
 * values and any other theme mode gets the dark set. The alpha byte comes first, and every colour
 * except Transparent has alpha 255, so the fallbacks are fully opaque.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主题键缺失时的回退 ARGB。</summary>
public static class AccountBrushTokensFallbackArgbPresenter
{
    /// <summary>
    /// Dark-theme values; each has a Light counterpart below with the same name prefixed by Light.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ProfitUp => (255, 255, 59, 66);

    public static (byte A, byte R, byte G, byte B) ProfitDown => (255, 0, 214, 107);

    /// <summary>
    /// ProfitFlat is the same ARGB as Subtitle, (255, 139, 149, 163), so flat profit text looks
    /// like subtitle text in the dark fallback.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ProfitFlat => (255, 139, 149, 163);

    public static (byte A, byte R, byte G, byte B) Foreground => (255, 216, 222, 232);

    public static (byte A, byte R, byte G, byte B) Subtitle => (255, 139, 149, 163);

    public static (byte A, byte R, byte G, byte B) Accent => (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) Shell => (255, 23, 25, 30);

    /// <summary>
    /// Fully transparent in both themes, so ResolveTransparent skips the theme check.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);

    public static (byte A, byte R, byte G, byte B) ChromeSurface => (255, 30, 32, 37);

    public static (byte A, byte R, byte G, byte B) ChromeBorder => (255, 48, 52, 59);

    public static (byte A, byte R, byte G, byte B) ChromePressed => (255, 18, 49, 73);

    public static (byte A, byte R, byte G, byte B) ChromeSelectedForeground => (255, 234, 246, 255);

    public static (byte A, byte R, byte G, byte B) ErrorText => (255, 232, 120, 120);

    public static (byte A, byte R, byte G, byte B) LightProfitUp => (255, 198, 40, 40);

    public static (byte A, byte R, byte G, byte B) LightProfitDown => (255, 7, 117, 64);

    /// <summary>
    /// LightProfitFlat likewise equals LightSubtitle, (255, 91, 101, 114), which keeps the light
    /// theme's flat-profit and subtitle pairing the same as the dark one.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightProfitFlat => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightForeground => (255, 26, 31, 38);

    public static (byte A, byte R, byte G, byte B) LightSubtitle => (255, 91, 101, 114);

    /// <summary>
    /// Accent is the same ARGB in both themes, (255, 14, 137, 216).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightAccent => (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) LightShell => (255, 255, 255, 255);

    public static (byte A, byte R, byte G, byte B) LightChromeSurface => (255, 247, 248, 250);

    public static (byte A, byte R, byte G, byte B) LightChromeBorder => (255, 213, 219, 227);

    public static (byte A, byte R, byte G, byte B) LightChromePressed => (255, 214, 236, 250);

    /// <summary>
    /// Light selected foreground equals LightForeground, (255, 26, 31, 38), whereas the dark theme
    /// uses a separate brighter value.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightChromeSelectedForeground => (255, 26, 31, 38);

    /// <summary>
    /// LightErrorText reuses LightProfitUp's value, (255, 198, 40, 40), whereas dark ErrorText has
    /// its own value distinct from dark ProfitUp.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightErrorText => (255, 198, 40, 40);

    /// <summary>
    /// Every Resolve method reads the current theme on each call, so a theme switch takes effect on
    /// the next lookup without caching.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// Example: with Theme set to Light this returns (255, 198, 40, 40); with any other theme mode
    /// it returns (255, 255, 59, 66).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveProfitUp() => IsLight ? LightProfitUp : ProfitUp;

    public static (byte A, byte R, byte G, byte B) ResolveProfitDown() => IsLight ? LightProfitDown : ProfitDown;

    public static (byte A, byte R, byte G, byte B) ResolveProfitFlat() => IsLight ? LightProfitFlat : ProfitFlat;

    public static (byte A, byte R, byte G, byte B) ResolveForeground() => IsLight ? LightForeground : Foreground;

    public static (byte A, byte R, byte G, byte B) ResolveSubtitle() => IsLight ? LightSubtitle : Subtitle;

    /// <summary>
    /// Both branches yield the same tuple today, so editing only Accent or only LightAccent is what
    /// would make the two themes differ.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveAccent() => IsLight ? LightAccent : Accent;

    public static (byte A, byte R, byte G, byte B) ResolveShell() => IsLight ? LightShell : Shell;

    /// <summary>
    /// Unlike the other tokens, this one has no Light counterpart to keep in step, so editing
    /// Transparent changes both themes at once.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveTransparent() => Transparent;

    public static (byte A, byte R, byte G, byte B) ResolveChromeSurface() => IsLight ? LightChromeSurface : ChromeSurface;

    public static (byte A, byte R, byte G, byte B) ResolveChromeBorder() => IsLight ? LightChromeBorder : ChromeBorder;

    public static (byte A, byte R, byte G, byte B) ResolveChromePressed() => IsLight ? LightChromePressed : ChromePressed;

    public static (byte A, byte R, byte G, byte B) ResolveChromeSelectedForeground() =>
        IsLight ? LightChromeSelectedForeground : ChromeSelectedForeground;

    /// <summary>
    /// A new token needs a dark property, a Light-prefixed property and a Resolve method of this
    /// same IsLight form to follow theme switches.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveErrorText() => IsLight ? LightErrorText : ErrorText;
}
