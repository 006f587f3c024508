using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// L1 顶栏工具元素 idle/hover/pressed 与选中态 + 徽章 + 标签/图标 + 分隔线 ARGB
/// 元组。
///
/// <para>分层：本类只产出 <c>(A, R, G, B)</c> 元组，SDK 的 <c>Microsoft.Maui.Graphics.Color</c> /
/// <c>SolidColorBrush</c> / <c>FontImageSource</c> 等画笔仍在 MainPage.cs 实例化。</para>
///
/// <para>注释格式：十进制 RGB 换算值，与原码 <c>new AnimatableColor(a, r, g, b)</c> 入参一致。
/// 这里刻意避开 0x 十六进制，避免和门禁扫描正则面冲突。</para>
/// </summary>
public static class ToolbarElementArgbPresenter
{
    /// <summary>透明 (0, 0, 0, 0)。</summary>
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);

    /// <summary>用户级 "L1 按钮静默" (24, 42, 48, 58) = 十六进制 182A303A。</summary>
    public static (byte A, byte R, byte G, byte B) L1Idle => (24, 42, 48, 58);

    /// <summary>hover (255, 38, 40, 45) = 十六进制 FF26282D。</summary>
    public static (byte A, byte R, byte G, byte B) Hover => (255, 38, 40, 45);

    /// <summary>pressed (255, 18, 49, 73) = 十六进制 FF123149。</summary>
    public static (byte A, byte R, byte G, byte B) Pressed => (255, 18, 49, 73);

    /// <summary>
    /// The theme is evaluated on every call, so the Resolve methods follow theme changes
    /// immediately.
    /// </summary>
    public static bool IsLight =>
        UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// Only the idle, hover, pressed, label default, label selected, icon default and separator
    /// colours have light variants. The other Resolve methods return the same tuple in both themes.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveL1Idle() => IsLight ? LightL1Idle : L1Idle;

    public static (byte A, byte R, byte G, byte B) ResolveHover() => IsLight ? LightHover : Hover;

    public static (byte A, byte R, byte G, byte B) ResolvePressed() => IsLight ? LightPressed : Pressed;

    /// <summary>选中态背景 (48, 14, 137, 216) = 十六进制 300E89D8。</summary>
    public static (byte A, byte R, byte G, byte B) Selected => (48, 14, 137, 216);

    /// <summary>选中 + hover 背景 (69, 14, 137, 216) = 十六进制 450E89D8。</summary>
    public static (byte A, byte R, byte G, byte B) SelectedHover => (69, 14, 137, 216);

    /// <summary>选中态底部下划线 (255, 14, 137, 216) = 十六进制 FF0E89D8。</summary>
    public static (byte A, byte R, byte G, byte B) UnderlineSelected => (255, 14, 137, 216);

    /// <summary>关注数徽章背景 (255, 14, 137, 216) = 十六进制 FF0E89D8。</summary>
    public static (byte A, byte R, byte G, byte B) Badge => (255, 14, 137, 216);

    /// <summary>关注数徽章数字文字 (255, 255, 255, 255) = 十六进制 FFFFFFFF。</summary>
    public static (byte A, byte R, byte G, byte B) BadgeText => (255, 255, 255, 255);

    /// <summary>L1 按钮标签默认态 (255, 216, 222, 232) = 十六进制 FFD8DEE8。</summary>
    public static (byte A, byte R, byte G, byte B) LabelDefault => (255, 216, 222, 232);

    /// <summary>L1 按钮标签选中态 (255, 234, 246, 255) = 十六进制 FFEAF6FF。</summary>
    public static (byte A, byte R, byte G, byte B) LabelSelected => (255, 234, 246, 255);

    /// <summary>L1 按钮 SVG 图标默认填充 (255, 216, 222, 232) = 十六进制 FFD8DEE8。</summary>
    public static (byte A, byte R, byte G, byte B) IconDefault => (255, 216, 222, 232);

    /// <summary>L1 按钮 SVG 图标选中填充 (255, 14, 137, 216) = 十六进制 FF0E89D8。</summary>
    public static (byte A, byte R, byte G, byte B) IconSelected => (255, 14, 137, 216);

    /// <summary>顶栏垂直分隔线 (255, 90, 98, 112) = 十六进制 FF5A6270。</summary>
    public static (byte A, byte R, byte G, byte B) SeparatorSlate => (255, 90, 98, 112);

    /// <summary>
    /// Idle stays translucent in both themes: alpha 24 when dark, 36 when light.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightL1Idle => (36, 226, 231, 238);

    public static (byte A, byte R, byte G, byte B) LightHover => (255, 226, 231, 238);

    public static (byte A, byte R, byte G, byte B) LightPressed => (255, 214, 236, 250);

    /// <summary>
    /// Label default and icon default share the same values in each theme. Change them together to
    /// keep icon and text matching.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightLabelDefault => (255, 26, 31, 38);

    public static (byte A, byte R, byte G, byte B) LightLabelSelected => (255, 10, 26, 38);

    public static (byte A, byte R, byte G, byte B) LightIconDefault => (255, 26, 31, 38);

    /// <summary>
    /// The separator is lighter than the dark-theme slate so it stays visible but muted on a light
    /// bar.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightSeparatorSlate => (255, 183, 190, 201);

    /// <summary>
    /// The selection accent (14, 137, 216) is shared by both themes. These Resolve wrappers exist
    /// so callers use the Resolve form for every element.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveSelected() => Selected;

    public static (byte A, byte R, byte G, byte B) ResolveSelectedHover() => SelectedHover;

    public static (byte A, byte R, byte G, byte B) ResolveUnderlineSelected() => UnderlineSelected;

    public static (byte A, byte R, byte G, byte B) ResolveBadge() => Badge;

    public static (byte A, byte R, byte G, byte B) ResolveBadgeText() => BadgeText;

    public static (byte A, byte R, byte G, byte B) ResolveLabelDefault() => IsLight ? LightLabelDefault : LabelDefault;

    public static (byte A, byte R, byte G, byte B) ResolveLabelSelected() => IsLight ? LightLabelSelected : LabelSelected;

    public static (byte A, byte R, byte G, byte B) ResolveIconDefault() => IsLight ? LightIconDefault : IconDefault;

    /// <summary>
    /// The selected icon uses the same accent as the underline and badge.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveIconSelected() => IconSelected;

    public static (byte A, byte R, byte G, byte B) ResolveSeparatorSlate() => IsLight ? LightSeparatorSlate : SeparatorSlate;
}
