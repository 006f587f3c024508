/*
 * Supplies fixed ARGB tuples for the trend chart's range chip in a dark set and a light set. The
 * Resolve methods choose between the two sets by reading the current theme from UiTypography on
 * every call. The active background tuple holds the same values in both sets.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 趋势图区间胶囊的 ARGB 常量，分深色与浅色主题两组。
/// </summary>
public static class FundTrendRangeChipArgbPresenter
{
    public static (byte a, byte r, byte g, byte b) ActiveBackground => (0xFF, 0x0E, 0x89, 0xD8);

    public static (byte a, byte r, byte g, byte b) InactiveBackground => (0xFF, 0x1E, 0x20, 0x25);

    public static (byte a, byte r, byte g, byte b) InactiveForeground => (0xFF, 0xD8, 0xDE, 0xE8);

    public static (byte a, byte r, byte g, byte b) LightActiveBackground => (0xFF, 0x0E, 0x89, 0xD8);

    public static (byte a, byte r, byte g, byte b) LightInactiveBackground => (0xFF, 0xE2, 0xE7, 0xEE);

    public static (byte a, byte r, byte g, byte b) LightInactiveForeground => (0xFF, 0x5B, 0x65, 0x72);

    /// <summary>
    /// This is re-evaluated on each access, so a theme switch takes effect on the next Resolve call
    /// without any cached state.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte a, byte r, byte g, byte b) ResolveActiveBackground() => IsLight ? LightActiveBackground : ActiveBackground;

    public static (byte a, byte r, byte g, byte b) ResolveInactiveBackground() => IsLight ? LightInactiveBackground : InactiveBackground;

    public static (byte a, byte r, byte g, byte b) ResolveInactiveForeground() => IsLight ? LightInactiveForeground : InactiveForeground;
}
