/*
 * Resolves index quote colours as ARGB byte tuples for up, down and flat moves, choosing the light
 * or dark set by reading the current theme on each call. The plain tuples let the feed colour rows
 * without looking up application resources.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Dark 仪表 / Light 浅蓝 A 股 ARGB — 按 ToneSign 与当前主题解析涨/跌/平色。
/// Mirrors Ui.xaml MivarelStatusBar* brush keys; feed path avoids per-tick Application.Current.
/// </summary>
public static class StatusBarIndexQuoteArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Up => (0xFF, 0xE5, 0x39, 0x35);
    public static (byte A, byte R, byte G, byte B) Down => (0xFF, 0x00, 0xD6, 0x6B);

    public static (byte A, byte R, byte G, byte B) LightUp => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightDown => (0xFF, 0x07, 0x75, 0x40);

    public static (byte A, byte R, byte G, byte B) Neutral => (0xFF, 0xD8, 0xDE, 0xE8);
    public static (byte A, byte R, byte G, byte B) LightNeutral => (0xFF, 0x1A, 0x1F, 0x26);

    /// <summary>
    /// Re-read on each access, so a theme switch applies to the next Resolve with no cache to
    /// reset.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme is UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveNeutral()
        => IsLight ? LightNeutral : Neutral;

    public static (byte A, byte R, byte G, byte B) Resolve(int toneSign)
    {
        var isLight = IsLight;
        // Only the sign matters: 3 and 1 give the same up colour, and 0 falls through to neutral.
        if (toneSign > 0) return isLight ? LightUp : Up;
        if (toneSign < 0) return isLight ? LightDown : Down;
        return ResolveNeutral();
    }
}
