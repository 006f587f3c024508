/*
 * Supplies fixed ARGB tuples for assorted chrome colors and picks the light-theme variant where
 * one exists. The Resolve* methods read the current theme from UiTypography.Current on each call,
 * so their results follow a theme switch without caching. Only SoftMuted and HistCardBg have light
 * counterparts; the trend colors resolve the same in both themes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 零散 ARGB 颜色基元（弱提示灰、极弱品牌描边、命中测试透明、暗底）及浅色主题对应值。
/// </summary>
public static class AppChromeMiscArgbPresenter
{
    /// <summary>
    /// 软弱提示（gray）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) SoftMuted
    {
        get => (255, 191, 199, 213);
    }

    /// <summary>
    /// 命中测试近乎全透明（hit-test-only ScrollViewer）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) HitTestTransparent
    {
        // An alpha of 1 out of 255 keeps the color non-zero while leaving it visually
        // imperceptible.
        get => (1, 0, 0, 0);
    }

    /// <summary>
    /// 极弱品牌色平面。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) BrandFillSoft
    {
        // Shares its RGB with BrandStrokeSoft and differs only in alpha (40 against 180), so fill
        // and stroke read as one hue at two strengths.
        get => (40, 14, 137, 216);
    }

    /// <summary>
    /// 极弱品牌色描边。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) BrandStrokeSoft
    {
        get => (180, 14, 137, 216);
    }

    /// <summary>
    /// 历史净值卡底（暗灰）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) HistCardBg
    {
        get => (255, 26, 28, 33);
    }

    /// <summary>
    /// 涨（绿）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) TrendUp
    {
        get => (255, 7, 117, 64);
    }

    /// <summary>
    /// 跌（红）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) TrendDown
    {
        get => (255, 198, 40, 40);
    }

    public static (byte A, byte R, byte G, byte B) LightSoftMuted
    {
        get => (255, 91, 101, 114);
    }

    public static (byte A, byte R, byte G, byte B) LightHistCardBg
    {
        get => (255, 247, 248, 250);
    }

    /// <summary>
    /// Evaluated on every access; any theme other than Light falls to the dark-palette branch.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveSoftMuted() => IsLight
        ? LightSoftMuted
        : SoftMuted;

    public static (byte A, byte R, byte G, byte B) ResolveHistCardBg() => IsLight
        ? LightHistCardBg
        : HistCardBg;

    /// <summary>
    /// Returns the same tuple whatever the theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveTrendUp() => TrendUp;

    public static (byte A, byte R, byte G, byte B) ResolveTrendDown() => TrendDown;
}
