/*
 * Supplies opaque ARGB tuples for quote cells, in a dark and a light theme, for two states: a
 * short pulse after a tick and a resting colour. ResolvePulse and ResolveNormal read the current
 * theme from UiTypography and pick the matching tuple for a tick direction. The results are plain
 * byte tuples, so a caller can turn them into brushes on its own thread. Every tuple here has
 * alpha 0xFF.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>行情闪烁画笔 ARGB（UI 线程种子；后台线程禁止访问 WPF SolidColorBrush Freeze 等）。</summary>
public static class QuotePulseArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) DarkPulseUp => (0xFF, 0xFF, 0x70, 0x70);
    public static (byte A, byte R, byte G, byte B) DarkPulseDown => (0xFF, 0x70, 0xFF, 0x70);
    public static (byte A, byte R, byte G, byte B) DarkPulseFlat => (0xFF, 0xFF, 0xFF, 0xFF);

    public static (byte A, byte R, byte G, byte B) DarkNormalUp => (0xFF, 0xFF, 0x50, 0x50);
    public static (byte A, byte R, byte G, byte B) DarkNormalDown => (0xFF, 0x50, 0xFF, 0x50);
    public static (byte A, byte R, byte G, byte B) DarkNormalFlatPrimary => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) DarkNormalFlatMuted => (0xFF, 0xD8, 0xDE, 0xE8);

    public static (byte A, byte R, byte G, byte B) LightPulseUp => (0xFF, 0xD3, 0x2F, 0x2F);
    public static (byte A, byte R, byte G, byte B) LightPulseDown => (0xFF, 0x2E, 0x7D, 0x32);
    public static (byte A, byte R, byte G, byte B) LightPulseFlat => (0xFF, 0x1A, 0x1F, 0x26);

    public static (byte A, byte R, byte G, byte B) LightNormalUp => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightNormalDown => (0xFF, 0x07, 0x75, 0x40);
    public static (byte A, byte R, byte G, byte B) LightNormalFlatPrimary => (0xFF, 0x1A, 0x1F, 0x26);
    public static (byte A, byte R, byte G, byte B) LightNormalFlatMuted => (0xFF, 0x5B, 0x65, 0x72);

    /// <summary>
    /// This is evaluated on each access, so a theme switch is seen by the next Resolve call without
    /// any reset.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolvePulse(QuoteTickDirection direction)
    {
        // The theme is read once, so both parts of a single resolution use the same theme even if
        // it changes meanwhile.
        var light = IsLight;
        return direction switch
        {
            QuoteTickDirection.Up => light ? LightPulseUp : DarkPulseUp,
            QuoteTickDirection.Down => light ? LightPulseDown : DarkPulseDown,
            _ => light ? LightPulseFlat : DarkPulseFlat
        };
    }

    /// <summary>
    /// Up and Down ignore lastOrChangeRole. Only a flat tick uses it: true selects the primary flat
    /// colour and false selects the muted one. For example, a flat tick in the dark theme with
    /// lastOrChangeRole false gives DarkNormalFlatMuted.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveNormal(QuoteTickDirection direction, bool lastOrChangeRole)
    {
        var light = IsLight;
        if (direction == QuoteTickDirection.Up)
            return light ? LightNormalUp : DarkNormalUp;
        if (direction == QuoteTickDirection.Down)
            return light ? LightNormalDown : DarkNormalDown;
        if (lastOrChangeRole)
            return light ? LightNormalFlatPrimary : DarkNormalFlatPrimary;
        return light ? LightNormalFlatMuted : DarkNormalFlatMuted;
    }
}
