/*
 * Holds dark and light ARGB tuples for the indicator settings table. Each Resolve method returns
 * the Light member when the current theme is Light and the dark member otherwise, and it checks
 * the theme afresh on each call.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指标设置表格底色 ARGB。</summary>
public static class IndexMarketIndicatorSettingsChromeArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) HeaderMuted => (255, 140, 148, 160);

    public static (byte A, byte R, byte G, byte B) BodyFg => (255, 220, 224, 230);

    public static (byte A, byte R, byte G, byte B) SelectedBg => (255, 43, 108, 176);

    public static (byte A, byte R, byte G, byte B) MutedFg => (255, 154, 160, 166);

    /// <summary>
    /// LightHeaderMuted and LightMutedFg hold the same tuple, so changing only one of them makes
    /// the two look different in light mode.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightHeaderMuted => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightBodyFg => (255, 26, 31, 38);

    /// <summary>
    /// Unlike the picker's selected wash at alpha 80, both selected backgrounds here are fully
    /// opaque at alpha 255.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightSelectedBg => (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) LightMutedFg => (255, 91, 101, 114);

    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveHeaderMuted() =>
        IsLight ? LightHeaderMuted : HeaderMuted;

    public static (byte A, byte R, byte G, byte B) ResolveBodyFg() =>
        IsLight ? LightBodyFg : BodyFg;

    public static (byte A, byte R, byte G, byte B) ResolveSelectedBg() =>
        IsLight ? LightSelectedBg : SelectedBg;

    public static (byte A, byte R, byte G, byte B) ResolveMutedFg() =>
        IsLight ? LightMutedFg : MutedFg;
}
