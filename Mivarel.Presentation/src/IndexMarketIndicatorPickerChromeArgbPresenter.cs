/*
 * Supplies fixed ARGB tuples for the indicator picker as a dark set and a Light-prefixed set. Each
 * Resolve method reads IsLight and returns one member of its pair. IsLight is checked again on
 * every call, so callers get the colors of the theme active at that moment rather than a cached
 * choice.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指标添加器底色 ARGB（随浅色/深色主题切换）。</summary>
public static class IndexMarketIndicatorPickerChromeArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) HintText => (255, 140, 148, 160);

    public static (byte A, byte R, byte G, byte B) RowBackground => (255, 42, 47, 54);

    public static (byte A, byte R, byte G, byte B) MutedText => (255, 154, 160, 166);

    /// <summary>
    /// Both selected-wash entries use alpha 80 rather than 255, so the wash lets whatever lies
    /// beneath the row show through.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) SelectedWash => (80, 43, 108, 176);

    public static (byte A, byte R, byte G, byte B) LightHintText => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightRowBackground => (255, 247, 248, 250);

    public static (byte A, byte R, byte G, byte B) LightMutedText => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightSelectedWash => (80, 14, 137, 216);

    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveHintText() =>
        IsLight ? LightHintText : HintText;

    public static (byte A, byte R, byte G, byte B) ResolveRowBackground() =>
        IsLight ? LightRowBackground : RowBackground;

    public static (byte A, byte R, byte G, byte B) ResolveMutedText() =>
        IsLight ? LightMutedText : MutedText;

    public static (byte A, byte R, byte G, byte B) ResolveSelectedWash() =>
        IsLight ? LightSelectedWash : SelectedWash;
}
