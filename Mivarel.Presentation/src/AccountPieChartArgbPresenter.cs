/*
 * Holds fixed ARGB tuples for the pie chart and picks the light or dark tuple on each call from
 * the current UI theme; Fallback alone has no light counterpart.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 饼图 ARGB 取值（平台无关）：无前缀成员为深色值，Light 前缀成员为浅色值，Resolve 方法按当前主题选择。
/// </summary>
public static class AccountPieChartArgbPresenter
{
    /// <summary>
    /// These are dark-theme values. Empty and CenterLabel carry the same components but are
    /// separate members, so changing one leaves the other as it is.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Empty => (255, 216, 222, 232);

    public static (byte A, byte R, byte G, byte B) Stroke => (255, 23, 25, 30);

    /// <summary>强调色兜底，不随主题变化。</summary>
    public static (byte A, byte R, byte G, byte B) Fallback => (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) Hole => (255, 26, 28, 33);

    public static (byte A, byte R, byte G, byte B) CenterLabel => (255, 216, 222, 232);

    /// <summary>
    /// Light-theme counterparts, returned by the Resolve methods only when IsLight is true.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightEmpty => (255, 91, 101, 114);
    public static (byte A, byte R, byte G, byte B) LightStroke => (255, 213, 219, 227);
    public static (byte A, byte R, byte G, byte B) LightHole => (255, 255, 255, 255);
    public static (byte A, byte R, byte G, byte B) LightCenterLabel => (255, 26, 31, 38);

    /// <summary>
    /// Re-read on every Resolve call, so a theme switch takes effect on the next call; tuples
    /// stored earlier keep the old theme's values.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <returns>浅色或深色空环 ARGB，随当前主题取值。</returns>
    public static (byte A, byte R, byte G, byte B) ResolveEmpty() => IsLight ? LightEmpty : Empty;

    /// <returns>浅色或深色扇面描边 ARGB，随当前主题取值。</returns>
    public static (byte A, byte R, byte G, byte B) ResolveStroke() => IsLight ? LightStroke : Stroke;

    /// <returns>兜底色（默认强调蓝，无主题耦合）。</returns>
    public static (byte A, byte R, byte G, byte B) ResolveFallback() => Fallback;

    /// <returns>浅色或深色中心孔 ARGB，随当前主题取值。</returns>
    public static (byte A, byte R, byte G, byte B) ResolveHole() => IsLight ? LightHole : Hole;

    /// <returns>浅色或深色中心标签前景 ARGB，随当前主题取值。</returns>
    public static (byte A, byte R, byte G, byte B) ResolveCenterLabel() => IsLight ? LightCenterLabel : CenterLabel;
}
