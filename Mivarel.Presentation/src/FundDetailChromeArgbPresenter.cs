/*
 * Holds fixed ARGB tuples for the detail-area chrome: a dark set and a set prefixed with Light.
 * The Resolve* methods pick between the two by reading the current theme from UiTypography on each
 * call. The transparent, series and Mfc bar resolvers return the same tuple in both themes.
 * Components are bytes in (A, R, G, B) order; alpha 255 is opaque and 0 is fully transparent.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 详情区壳层 ARGB 分量（平台无关）；各端 <c>FundDetailChromeColorPresenter.cs</c> 再映射到 <c>SolidColorBrush</c> 等。
/// </summary>
public static class FundDetailChromeArgbPresenter
{
    /// <summary>
    /// Alpha 0 makes this invisible whatever the RGB values are.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Transparent { get; } = (0, 0, 0, 0);

    /// <summary>暗色：主强调。</summary>
    public static (byte A, byte R, byte G, byte B) Accent { get; } = (255, 0x0E, 0x89, 0xD8);

    /// <summary>暗色：次要强调（与 <see cref="Accent"/> 对照）。</summary>
    public static (byte A, byte R, byte G, byte B) AccentIdle { get; } = (255, 0xA8, 0xAD, 0xB6);

    /// <summary>暗色：金色强调。</summary>
    public static (byte A, byte R, byte G, byte B) Gold { get; } = (255, 0xD4, 0xAF, 0x37);

    /// <summary>
    /// Same RGB as Gold, with alpha 0x22 (34 of 255, about 13% opacity) for a faint fill.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) GoldSoftFill { get; } = (0x22, 0xD4, 0xAF, 0x37);

    /// <summary>
    /// Same RGB as Gold, with alpha 0xDC (220 of 255, about 86%), so the chip is nearly opaque.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) GoldChip { get; } = (0xDC, 0xD4, 0xAF, 0x37);

    /// <summary>暗色：错误/警示提示。</summary>
    public static (byte A, byte R, byte G, byte B) ErrorSoft { get; } = (255, 255, 100, 100);

    /// <summary>蓝色曲线。</summary>
    public static (byte A, byte R, byte G, byte B) SeriesBlue { get; } = (255, 0, 0, 255);

    /// <summary>红色曲线。</summary>
    public static (byte A, byte R, byte G, byte B) SeriesRed { get; } = (255, 255, 0, 0);

    /// <summary>品牌蓝。</summary>
    public static (byte A, byte R, byte G, byte B) AccentBrand { get; } = (255, 0x0E, 0x89, 0xD8);

    /// <summary>
    /// Light-grey text for the dark theme. Its light-theme counterpart is a dark grey, because
    /// resolution swaps the whole tuple rather than adjusting it.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) TextNearWhite { get; } = (255, 0xE8, 0xE8, 0xE8);

    /// <summary>
    /// IconIdle and IconMuted differ by only a few units per channel.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) IconIdle { get; } = (255, 200, 206, 216);

    public static (byte A, byte R, byte G, byte B) IconMuted { get; } = (255, 197, 202, 211);

    /// <summary>
    /// Black at alpha 204 (80%). The light variant uses 160 (about 63%), so the dim is weaker in
    /// the light theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) OverlayDim { get; } = (204, 0, 0, 0);

    /// <summary>
    /// Dark-theme value chosen by ResolveAnalysisAccent; the light value is a deeper red.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) AnalysisAccent { get; } = (255, 196, 92, 92);

    /// <summary>趋势区信息按钮。</summary>
    public static (byte A, byte R, byte G, byte B) TrendInfoDefault { get; } = (255, 184, 184, 184);

    /// <summary>
    /// Pure cyan on hover. The light theme uses a darker teal so it still contrasts on a light
    /// background.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) TrendInfoHover { get; } = (255, 0, 255, 255);

    /// <summary>正向柱。</summary>
    public static (byte A, byte R, byte G, byte B) MfcPositiveBar { get; } = (255, 0, 109, 255);

    /// <summary>零值柱。</summary>
    public static (byte A, byte R, byte G, byte B) MfcNeutralBar { get; } = (255, 255, 255, 0);

    /// <summary>负向柱。</summary>
    public static (byte A, byte R, byte G, byte B) MfcNegativeBar { get; } = (255, 255, 32, 32);

    /// <summary>趋势摘要中性数值。</summary>
    public static (byte A, byte R, byte G, byte B) TrendRangeNeutral { get; } = (255, 0xDC, 0xDC, 0xDC);

    /// <summary>
    /// Bare alpha bytes, not tied to any colour in this class. 0x33 is 51 of 255, which is 20%.
    /// </summary>
    public static byte FillAlphaSoft => 0x33;

    /// <summary>
    /// Zero alpha, which is fully clear.
    /// </summary>
    public static byte FillAlphaClear => 0;

    /// <summary>
    /// Same ARGB as Accent, so ResolveAccent returns the same colour in either theme. The same
    /// holds for AccentBrand and LightAccentBrand.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightAccent { get; } = (255, 0x0E, 0x89, 0xD8);

    /// <summary>明色：次要强调。</summary>
    public static (byte A, byte R, byte G, byte B) LightAccentIdle { get; } = (255, 91, 101, 114);

    /// <summary>
    /// The three light gold values share one RGB and repeat the dark set's alphas: 255, 0x22 and
    /// 0xDC.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightGold { get; } = (255, 184, 134, 11);

    /// <summary>
    /// Faint fill alpha 0x22, as in GoldSoftFill.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightGoldSoftFill { get; } = (0x22, 184, 134, 11);

    /// <summary>
    /// Chip alpha 0xDC, as in GoldChip.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightGoldChip { get; } = (0xDC, 184, 134, 11);

    /// <summary>明色：错误/警示提示。</summary>
    public static (byte A, byte R, byte G, byte B) LightErrorSoft { get; } = (255, 198, 40, 40);

    /// <summary>
    /// Identical to LightAccent and AccentBrand.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightAccentBrand { get; } = (255, 0x0E, 0x89, 0xD8);

    /// <summary>
    /// Dark text (26, 31, 38) that stays readable on light backgrounds, despite the NearWhite name.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightTextNearWhite { get; } = (255, 26, 31, 38);

    public static (byte A, byte R, byte G, byte B) LightIconIdle { get; } = (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightIconMuted { get; } = (255, 120, 130, 142);

    /// <summary>
    /// Lighter dim than the dark theme's alpha of 204.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightOverlayDim { get; } = (160, 0, 0, 0);

    /// <summary>
    /// Same ARGB as LightErrorSoft.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightAnalysisAccent { get; } = (255, 198, 40, 40);

    public static (byte A, byte R, byte G, byte B) LightTrendInfoDefault { get; } = (255, 91, 101, 114);

    /// <summary>
    /// Darker teal than the dark theme's pure cyan hover.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightTrendInfoHover { get; } = (255, 0, 139, 180);

    /// <summary>
    /// Same as LightTextNearWhite.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightTrendRangeNeutral { get; } = (255, 26, 31, 38);

    /// <summary>当前是否明主题（取自 <see cref="UiTypography.Current"/>）。</summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>全透明。</summary>
    public static (byte A, byte R, byte G, byte B) ResolveTransparent() => Transparent;

    /// <summary>
    /// Each call reads IsLight again, so results follow a theme switch. A caller that keeps an
    /// earlier tuple must call the resolver again to pick up the change.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveAccent() => IsLight ? LightAccent : Accent;

    public static (byte A, byte R, byte G, byte B) ResolveAccentIdle() => IsLight ? LightAccentIdle : AccentIdle;

    public static (byte A, byte R, byte G, byte B) ResolveGold() => IsLight ? LightGold : Gold;

    public static (byte A, byte R, byte G, byte B) ResolveGoldSoftFill() => IsLight ? LightGoldSoftFill : GoldSoftFill;

    public static (byte A, byte R, byte G, byte B) ResolveGoldChip() => IsLight ? LightGoldChip : GoldChip;

    public static (byte A, byte R, byte G, byte B) ResolveErrorSoft() => IsLight ? LightErrorSoft : ErrorSoft;

    /// <summary>
    /// Series colours ignore the theme, so charts draw the same blue and red lines in both themes.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveSeriesBlue() => SeriesBlue;

    public static (byte A, byte R, byte G, byte B) ResolveSeriesRed() => SeriesRed;

    public static (byte A, byte R, byte G, byte B) ResolveAccentBrand() => IsLight ? LightAccentBrand : AccentBrand;

    public static (byte A, byte R, byte G, byte B) ResolveTextNearWhite() => IsLight ? LightTextNearWhite : TextNearWhite;

    public static (byte A, byte R, byte G, byte B) ResolveIconIdle() => IsLight ? LightIconIdle : IconIdle;

    public static (byte A, byte R, byte G, byte B) ResolveIconMuted() => IsLight ? LightIconMuted : IconMuted;

    public static (byte A, byte R, byte G, byte B) ResolveOverlayDim() => IsLight ? LightOverlayDim : OverlayDim;

    public static (byte A, byte R, byte G, byte B) ResolveAnalysisAccent() => IsLight ? LightAnalysisAccent : AnalysisAccent;

    public static (byte A, byte R, byte G, byte B) ResolveTrendInfoDefault() => IsLight ? LightTrendInfoDefault : TrendInfoDefault;

    public static (byte A, byte R, byte G, byte B) ResolveTrendInfoHover() => IsLight ? LightTrendInfoHover : TrendInfoHover;

    /// <summary>
    /// The Mfc bar colours have no light variant; each resolver returns the same tuple in both
    /// themes.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveMfcPositiveBar() => MfcPositiveBar;

    public static (byte A, byte R, byte G, byte B) ResolveMfcNeutralBar() => MfcNeutralBar;

    public static (byte A, byte R, byte G, byte B) ResolveMfcNegativeBar() => MfcNegativeBar;

    /// <summary>
    /// The dark value is light grey (0xDC); the light value is the same dark tone as
    /// LightTextNearWhite.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveTrendRangeNeutral() => IsLight ? LightTrendRangeNeutral : TrendRangeNeutral;
}
