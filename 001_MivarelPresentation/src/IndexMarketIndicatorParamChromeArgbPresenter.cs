using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指标 / 画线参数弹窗 ARGB 板（与 WinUI SolidColorBrush、XAML 资源字典解耦）。
/// </summary>
public static class IndexMarketIndicatorParamChromeArgbPresenter
{
    /// <summary>深色主题：弱文色。</summary>
    public static (byte A, byte R, byte G, byte B) MutedFg { get; } =
        ((byte)255, (byte)154, (byte)160, (byte)166);

    /// <summary>深色：强描边。</summary>
    public static (byte A, byte R, byte G, byte B) BorderStrong { get; } =
        ((byte)255, (byte)80, (byte)88, (byte)96);

    /// <summary>深色：中描边。</summary>
    public static (byte A, byte R, byte G, byte B) BorderMid { get; } =
        ((byte)255, (byte)60, (byte)66, (byte)74);

    /// <summary>深色：曲线区 / 更深表面。</summary>
    public static (byte A, byte R, byte G, byte B) SurfaceDeep { get; } =
        ((byte)255, (byte)28, (byte)30, (byte)34);

    /// <summary>深色：卡片表面。</summary>
    public static (byte A, byte R, byte G, byte B) Surface { get; } =
        ((byte)255, (byte)40, (byte)44, (byte)50);

    /// <summary>深色：浅描边（开关 / 步进器）。</summary>
    public static (byte A, byte R, byte G, byte B) BorderLight { get; } =
        ((byte)255, (byte)70, (byte)76, (byte)84);

    /// <summary>深色：开关选中底。</summary>
    public static (byte A, byte R, byte G, byte B) ToggleSelectedBg { get; } =
        ((byte)255, (byte)56, (byte)62, (byte)72);

    /// <summary>深色：主题强调。</summary>
    public static (byte A, byte R, byte G, byte B) Accent { get; } =
        ((byte)255, (byte)64, (byte)158, (byte)255);

    /// <summary>深色：±步进器文字。</summary>
    public static (byte A, byte R, byte G, byte B) StepperFg { get; } =
        ((byte)255, (byte)200, (byte)200, (byte)200);

    /// <summary>
    /// The light-theme counterparts below mirror the dark colours above one for one, and each
    /// Resolve method picks between a pair.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightMutedFg { get; } =
        ((byte)255, (byte)91, (byte)101, (byte)114);

    public static (byte A, byte R, byte G, byte B) LightBorderStrong { get; } =
        ((byte)255, (byte)180, (byte)188, (byte)198);

    public static (byte A, byte R, byte G, byte B) LightBorderMid { get; } =
        ((byte)255, (byte)213, (byte)219, (byte)227);

    public static (byte A, byte R, byte G, byte B) LightSurfaceDeep { get; } =
        ((byte)255, (byte)247, (byte)248, (byte)250);

    public static (byte A, byte R, byte G, byte B) LightSurface { get; } =
        ((byte)255, (byte)255, (byte)255, (byte)255);

    public static (byte A, byte R, byte G, byte B) LightBorderLight { get; } =
        ((byte)255, (byte)213, (byte)219, (byte)227);

    public static (byte A, byte R, byte G, byte B) LightToggleSelectedBg { get; } =
        ((byte)255, (byte)214, (byte)236, (byte)250);

    public static (byte A, byte R, byte G, byte B) LightAccent { get; } =
        ((byte)255, (byte)14, (byte)137, (byte)216);

    public static (byte A, byte R, byte G, byte B) LightStepperFg { get; } =
        ((byte)255, (byte)26, (byte)31, (byte)38);

    /// <summary>
    /// Evaluated on each access, so colours follow the current theme and are not fixed at startup.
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
    /// A selected toggle uses the accent colour as its border, and an unselected one uses the light
    /// border on a plain surface.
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
