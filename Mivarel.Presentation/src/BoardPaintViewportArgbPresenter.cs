/*
 * Holds the board surface colours as (a, r, g, b) byte tuples in a dark set and a light set, and
 * maps each role to one set through Resolve* methods that take a light flag. Every colour is fully
 * opaque except the hover and selected row backgrounds, whose alpha comes from the two overlay
 * constants; IsOverlayArgb tells these apart by an alpha below 255. The properties are
 * expression-bodied, so each access builds a new tuple, and the constants can be declared after
 * their use.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 盘面 Skia <c>Surface</c> 专用的 ARGB 配色表，从 <see cref="BoardPaintPalette"/>（Avalonia <c>Color</c>）拆出来，
/// 对齐 Web 前端 <c>_BoardPaintSurfaceSection.cshtml.cs</c> 里直接写 <c>SKColors.White</c> /
/// <c>new SKColor(R, G, B, A)</c> 的风格：
/// <list type="bullet">
///   <item>纯不透明色始终保留为预定义 <c>SKColors.White</c> 等实例；</item>
///   <item>半透明 overlay 用 <c>(a, r, g, b)</c> tuple 字节；</item>
///   <item>调用方（<see cref="BoardPaintViewportCanvas"/>）负责把 tuple 转成 <c>SKColor</c>。</item>
/// </list>
/// 这样做的好处是：配色切换是「单查表 + 单条 ARGB 物化」的纯算术，不触碰 Avalonia 的
/// <c>Color.FromArgb</c> / <c>Color.FromUInt32</c> 路径，便于在 presenter 单测里跑。
/// </summary>
public static class BoardPaintViewportArgbPresenter
{
    // 直接写成纯不透明色；调用方只在这个组合下复用预定义 SKColors，避免像素格做未知的 alpha 融合。
    public static (byte a, byte r, byte g, byte b) BgOdd => (255, 0, 0, 0);
    /// <summary>
    /// Even rows sit just above the pure-black odd rows, so alternating stripes stay visible in the
    /// dark palette.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) BgEven => (255, 8, 8, 8);
    /// <summary>
    /// Alpha 96 makes this a translucent overlay blended over the row stripe rather than replacing
    /// it.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) BgHover => (HoverOverlayAlpha, 24, 24, 40);
    public static (byte a, byte r, byte g, byte b) BgSelected => (SelectedOverlayAlpha, 14, 90, 140);

    public static (byte a, byte r, byte g, byte b) TextWhite => (255, 255, 255, 255);
    public static (byte a, byte r, byte g, byte b) TextMuted => (255, 180, 180, 180);
    /// <summary>
    /// Has the same bytes as TextMuted but is reached through its own resolver, so either can
    /// change without affecting the other.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) TextPrevDateSecondary => (255, 180, 180, 180);
    public static (byte a, byte r, byte g, byte b) TextNameYellow => (255, 255, 255, 0);
    public static (byte a, byte r, byte g, byte b) TextTypeRed => (255, 255, 0, 0);
    public static (byte a, byte r, byte g, byte b) TextDateSpec => (255, 255, 105, 180);

    public static (byte a, byte r, byte g, byte b) RiseUp => (255, 255, 80, 80);
    public static (byte a, byte r, byte g, byte b) RiseDown => (255, 80, 255, 80);
    /// <summary>
    /// The legacy list rise colours have no light counterparts or resolver in this class.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) LegacyListRiseUp => (255, 255, 59, 66);
    public static (byte a, byte r, byte g, byte b) LegacyListRiseDown => (255, 0x00, 0xD6, 0x6B);

    public static (byte a, byte r, byte g, byte b) GridLine => (255, 48, 52, 59);

    // Light palette.
    public static (byte a, byte r, byte g, byte b) LightBgOdd => (255, 255, 255, 255);
    /// <summary>
    /// The light stripes invert the dark scheme: white odd rows and a slightly grey even row.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) LightBgEven => (255, 247, 248, 250);
    public static (byte a, byte r, byte g, byte b) LightBgHover => (HoverOverlayAlpha, 226, 231, 238);
    public static (byte a, byte r, byte g, byte b) LightBgSelected => (SelectedOverlayAlpha, 214, 236, 250);

    /// <summary>
    /// Light text uses dark, fully opaque colours so it reads on the white stripes.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) LightTextPrimary => (255, 26, 31, 38);
    public static (byte a, byte r, byte g, byte b) LightTextMuted => (255, 91, 101, 114);
    public static (byte a, byte r, byte g, byte b) LightTextPrevDateSecondary => (255, 120, 130, 145);
    public static (byte a, byte r, byte g, byte b) LightTextName => (255, 15, 76, 129);
    public static (byte a, byte r, byte g, byte b) LightTextType => (255, 198, 40, 40);
    public static (byte a, byte r, byte g, byte b) LightTextDateSpec => (255, 173, 20, 87);

    /// <summary>
    /// Has the same bytes as LightTextType, so rising values and the type column share one red in
    /// the light palette.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) LightRiseUp => (255, 198, 40, 40);
    public static (byte a, byte r, byte g, byte b) LightRiseDown => (255, 7, 117, 64);

    public static (byte a, byte r, byte g, byte b) LightGridLine => (255, 213, 219, 227);

    /// <summary>hover 浮窗纯不透明底色：覆盖背后的盘面内容（对齐 Web <c>BackgroundPaint(new SKColor(24, 26, 32))</c>）。</summary>
    public static (byte a, byte r, byte g, byte b) HoverPopupBg => (255, 24, 26, 32);

    /// <summary>
    /// Matches LightBgOdd, so the light popup is opaque white and hides the rows under it.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) LightHoverPopupBg => (255, 255, 255, 255);

    /// <summary>
    /// Shared by the hover and selected backgrounds in both palettes; raising either value to 255
    /// would make IsOverlayArgb return false for that role.
    /// </summary>
    public const byte HoverOverlayAlpha = 96;
    public const byte SelectedOverlayAlpha = 140;

    /// <summary>
    /// Each resolver returns the light entry when light is true and the dark entry otherwise; no
    /// other state is read.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) ResolveBgOdd(bool light) => light ? LightBgOdd : BgOdd;

    public static (byte a, byte r, byte g, byte b) ResolveBgEven(bool light) => light ? LightBgEven : BgEven;

    /// <summary>是否热/选中叠层色：用于走 <c>workingBmp</c> 再 <c>SourceOver</c> 合成，而非直接 clear。</summary>
    public static bool IsOverlayArgb((byte a, byte r, byte g, byte b) color) => color.a < 255;

    public static (byte a, byte r, byte g, byte b) ResolveBgHover(bool light) => light ? LightBgHover : BgHover;

    public static (byte a, byte r, byte g, byte b) ResolveBgSelected(bool light) => light ? LightBgSelected : BgSelected;

    /// <summary>
    /// The dark primary text is TextWhite; there is no property named TextPrimary.
    /// </summary>
    public static (byte a, byte r, byte g, byte b) ResolveTextPrimary(bool light) => light ? LightTextPrimary : TextWhite;

    public static (byte a, byte r, byte g, byte b) ResolveTextMuted(bool light) => light ? LightTextMuted : TextMuted;

    public static (byte a, byte r, byte g, byte b) ResolveTextPrevDateSecondary(bool light) => light ? LightTextPrevDateSecondary : TextPrevDateSecondary;

    public static (byte a, byte r, byte g, byte b) ResolveTextName(bool light) => light ? LightTextName : TextNameYellow;

    public static (byte a, byte r, byte g, byte b) ResolveTextType(bool light) => light ? LightTextType : TextTypeRed;

    public static (byte a, byte r, byte g, byte b) ResolveTextDateSpec(bool light) => light ? LightTextDateSpec : TextDateSpec;

    public static (byte a, byte r, byte g, byte b) ResolveRiseUp(bool light) => light ? LightRiseUp : RiseUp;

    public static (byte a, byte r, byte g, byte b) ResolveRiseDown(bool light) => light ? LightRiseDown : RiseDown;

    public static (byte a, byte r, byte g, byte b) ResolveGridLine(bool light) => light ? LightGridLine : GridLine;

    public static (byte a, byte r, byte g, byte b) ResolveHoverPopupBg(bool light) => light ? LightHoverPopupBg : HoverPopupBg;
}
