/*
 * Supplies ARGB colours for the indicator and line parameter dialog. Each colour is defined as a
 * dark-theme property and a Light-prefixed counterpart. Every Resolve method reads the current
 * theme at call time and returns one of the pair, so callers should resolve colours when they draw
 * rather than keep them. ResolveToggle builds a toggle's background and border from these pairs.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指标 / 画线参数弹窗 ARGB 板（与 WinUI SolidColorBrush、XAML 资源字典解耦）。
/// </summary>
public static class IndexMarketIndicatorParamChromeArgbPresenter
{
    /// <summary>深色主题：弱文色。</summary>
    public static (byte A, byte R, byte G, byte B) MutedFg { get; } =
        (255, 154, 160, 166);

    /// <summary>深色：强描边。</summary>
    public static (byte A, byte R, byte G, byte B) BorderStrong { get; } =
        (255, 80, 88, 96);

    /// <summary>深色：中描边。</summary>
    public static (byte A, byte R, byte G, byte B) BorderMid { get; } =
        (255, 60, 66, 74);

    /// <summary>深色：曲线区 / 更深表面。</summary>
    public static (byte A, byte R, byte G, byte B) SurfaceDeep { get; } =
        (255, 28, 30, 34);

    /// <summary>深色：卡片表面。</summary>
    public static (byte A, byte R, byte G, byte B) Surface { get; } =
        (255, 40, 44, 50);

    /// <summary>深色：浅描边（开关 / 步进器）。</summary>
    public static (byte A, byte R, byte G, byte B) BorderLight { get; } =
        (255, 70, 76, 84);

    /// <summary>深色：开关选中底。</summary>
    public static (byte A, byte R, byte G, byte B) ToggleSelectedBg { get; } =
        (255, 56, 62, 72);

    /// <summary>深色：主题强调。</summary>
    public static (byte A, byte R, byte G, byte B) Accent { get; } =
        (255, 64, 158, 255);

    /// <summary>深色：±步进器文字。</summary>
    public static (byte A, byte R, byte G, byte B) StepperFg { get; } =
        (255, 200, 200, 200);

    /// <summary>
    /// The Light-prefixed properties mirror the dark ones of the same name and are picked only
    /// through the Resolve methods.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightMutedFg { get; } =
        (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightBorderStrong { get; } =
        (255, 180, 188, 198);

    public static (byte A, byte R, byte G, byte B) LightBorderMid { get; } =
        (255, 213, 219, 227);

    public static (byte A, byte R, byte G, byte B) LightSurfaceDeep { get; } =
        (255, 247, 248, 250);

    public static (byte A, byte R, byte G, byte B) LightSurface { get; } =
        (255, 255, 255, 255);

    public static (byte A, byte R, byte G, byte B) LightBorderLight { get; } =
        (255, 213, 219, 227);

    public static (byte A, byte R, byte G, byte B) LightToggleSelectedBg { get; } =
        (255, 214, 236, 250);

    public static (byte A, byte R, byte G, byte B) LightAccent { get; } =
        (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) LightStepperFg { get; } =
        (255, 26, 31, 38);

    /// <summary>
    /// Evaluated on each access. Any theme that is not Light uses the dark values.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveMutedFg() => IsLight ? LightMutedFg : MutedFg;
    public static (byte A, byte R, byte G, byte B) ResolveBorderStrong() => IsLight ? LightBorderStrong : BorderStrong;
    public static (byte A, byte R, byte G, byte B) ResolveBorderMid() => IsLight ? LightBorderMid : BorderMid;
    public static (byte A, byte R, byte G, byte B) ResolveSurfaceDeep() => IsLight ? LightSurfaceDeep : SurfaceDeep;
    public static (byte A, byte R, byte G, byte B) ResolveSurface() => IsLight ? LightSurface : Surface;
    public static (byte A, byte R, byte G, byte B) ResolveBorderLight() => IsLight ? LightBorderLight : BorderLight;
    public static (byte A, byte R, byte G, byte B) ResolveToggleSelectedBg() =>
        IsLight ? LightToggleSelectedBg : ToggleSelectedBg;
    public static (byte A, byte R, byte G, byte B) ResolveAccent() => IsLight ? LightAccent : Accent;
    public static (byte A, byte R, byte G, byte B) ResolveStepperFg() => IsLight ? LightStepperFg : StepperFg;

    /// <summary>
    /// An unselected toggle gets the card surface with the light border. A selected toggle gets the
    /// selected background with an accent border.
    /// </summary>
    public static ((byte A, byte R, byte G, byte B) Bg, (byte A, byte R, byte G, byte B) Border) ResolveToggle(bool selected)
    {
        if (!selected)
        {
            return (ResolveSurface(), ResolveBorderLight());
        }

        return (ResolveToggleSelectedBg(), ResolveAccent());
    }
}
