/*
 * Supplies ARGB tuples for rising, falling and flat rows in the comparison window, with one set
 * for the default theme and one for the light theme. Each Resolve method checks the current theme
 * on every call and returns the light tuple when the theme is Light, otherwise the default tuple.
 * Every tuple is fully opaque.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyCompareWindow"/> 行涨跌色 ARGB 元组。
/// SDK 画笔在 Presentation 层实例化；本类只负责元组。
/// </summary>
public static class TimerBuyCompareToneArgbPresenter
{
    /// <summary>涨 (255, 68, 68) = 0xFF4444。</summary>
    public static (byte A, byte R, byte G, byte B) Up => (255, 255, 68, 68);

    /// <summary>跌 (34, 197, 94) = 0x22C55E。</summary>
    public static (byte A, byte R, byte G, byte B) Down => (255, 34, 197, 94);

    /// <summary>持平 (192, 192, 192) = 0xC0C0C0。</summary>
    public static (byte A, byte R, byte G, byte B) Flat => (255, 192, 192, 192);

    /// <summary>浅色 变涨 (198, 40, 40) = 0xC62828。</summary>
    public static (byte A, byte R, byte G, byte B) LightUp => (255, 198, 40, 40);

    /// <summary>浅色 变跌 (7, 117, 64) = 0x077540。</summary>
    public static (byte A, byte R, byte G, byte B) LightDown => (255, 7, 117, 64);

    /// <summary>浅色 持平 (120, 130, 142) = 0x78828E。</summary>
    public static (byte A, byte R, byte G, byte B) LightFlat => (255, 120, 130, 142);

    /// <summary>
    /// This is read fresh on every access, so a theme change takes effect on the next Resolve call.
    /// </summary>
    public static bool IsLight =>
        UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveUp() => IsLight ? LightUp : Up;

    public static (byte A, byte R, byte G, byte B) ResolveDown() => IsLight ? LightDown : Down;

    public static (byte A, byte R, byte G, byte B) ResolveFlat() => IsLight ? LightFlat : Flat;
}
