/*
 * Holds the ARGB colours for the main window's custom caption buttons and shell background as (A,
 * R, G, B) byte tuples, with one set for the dark theme and one for the light theme. Each Resolve
 * method takes an isLight flag and picks between the two sets. The parameterless overloads fill
 * that flag from IsLight, which reads the current theme from UiTypography at the moment of the
 * call. A caller that keeps a returned colour must resolve again after a theme switch to get the
 * new one.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主窗口自定义标题栏按钮前景/悬停 ARGB（暗色 vs 亮色主题）。</summary>
public static class MainWindowCaptionChromeArgbPresenter
{
    /// <summary>
    /// Despite the Light prefix, this family of three is what the Resolve methods return when
    /// isLight is false, that is, for the dark theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightFg => (255, 216, 222, 232);
    public static (byte A, byte R, byte G, byte B) LightFgHover => (255, 243, 250, 255);
    public static (byte A, byte R, byte G, byte B) LightFgInactive => (255, 139, 149, 163);
    /// <summary>
    /// Alpha 0 makes this colour fully transparent whatever its RGB bytes are; the other colours
    /// here use alpha 255 and are opaque.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);
    public static (byte A, byte R, byte G, byte B) HoverBg => (255, 48, 52, 59);
    public static (byte A, byte R, byte G, byte B) PressedBg => (255, 59, 63, 70);

    public static (byte A, byte R, byte G, byte B) ThemeLightFg => (255, 26, 31, 38);
    public static (byte A, byte R, byte G, byte B) ThemeLightFgHover => (255, 10, 26, 38);
    public static (byte A, byte R, byte G, byte B) ThemeLightFgInactive => (255, 107, 116, 128);

    /// <summary>
    /// The light-theme hover and pressed backgrounds are taken from ToolbarElementArgbPresenter, so
    /// caption buttons match toolbar buttons in that theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ThemeLightHoverBg => ToolbarElementArgbPresenter.LightHover;
    public static (byte A, byte R, byte G, byte B) ThemeLightPressedBg => ToolbarElementArgbPresenter.LightPressed;

    public static (byte A, byte R, byte G, byte B) ShellBackgroundDark => (255, 23, 25, 30);
    public static (byte A, byte R, byte G, byte B) ShellBackgroundLight => (255, 243, 245, 248);

    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveFg(bool isLight) =>
        !isLight ? LightFg : ThemeLightFg;

    public static (byte A, byte R, byte G, byte B) ResolveFgHover(bool isLight) =>
        !isLight ? LightFgHover : ThemeLightFgHover;

    public static (byte A, byte R, byte G, byte B) ResolveFgInactive(bool isLight) =>
        !isLight ? LightFgInactive : ThemeLightFgInactive;

    public static (byte A, byte R, byte G, byte B) ResolveHoverBg(bool isLight) =>
        !isLight ? HoverBg : ThemeLightHoverBg;

    public static (byte A, byte R, byte G, byte B) ResolvePressedBg(bool isLight) =>
        !isLight ? PressedBg : ThemeLightPressedBg;

    public static (byte A, byte R, byte G, byte B) ResolveBackground(bool isLight) =>
        !isLight ? ShellBackgroundDark : ShellBackgroundLight;

    public static (byte A, byte R, byte G, byte B) ResolveFg() => ResolveFg(IsLight);
    public static (byte A, byte R, byte G, byte B) ResolveFgHover() => ResolveFgHover(IsLight);
    public static (byte A, byte R, byte G, byte B) ResolveFgInactive() => ResolveFgInactive(IsLight);
    public static (byte A, byte R, byte G, byte B) ResolveHoverBg() => ResolveHoverBg(IsLight);
    public static (byte A, byte R, byte G, byte B) ResolvePressedBg() => ResolvePressedBg(IsLight);
    public static (byte A, byte R, byte G, byte B) ResolveBackground() => ResolveBackground(IsLight);
}
