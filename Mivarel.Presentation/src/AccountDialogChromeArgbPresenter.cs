/*
 * Supplies ARGB tuples for account dialog chrome: fixed properties, plus Resolve methods that
 * return the value for the current theme. Title, accent, secondary border and subtitle delegate to
 * AccountBrushTokensFallbackArgbPresenter, so their light/dark choice is made there. Only the
 * primary button foreground and the header background are decided here, through IsLight, which
 * reads UiTypography.Current on every access. PrimaryButtonForeground and HeaderBackground return
 * the same tuple whatever the theme, so theme-aware callers should use the Resolve methods.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>账户类对话框壳层与诊断条 ARGB 解析（顶栏 / 按钮 / 次要分割线 / 副标题；与 <see cref="AccountBrushTokensFallbackArgbPresenter"/> 令牌一致），明/暗主题收口，避免控件散落十六进制。</summary>
public static class AccountDialogChromeArgbPresenter
{
    /// <summary>组 D 诊断条：顶栏首句使用正文前景。</summary>
    public static (byte A, byte R, byte G, byte B) Title => AccountBrushTokensFallbackArgbPresenter.Foreground;

    /// <summary>左栏/栈头强调条。</summary>
    public static (byte A, byte R, byte G, byte B) Accent => AccountBrushTokensFallbackArgbPresenter.Accent;

    /// <summary>强调按钮前景（CTA 深色字）；明暗可分别经 <see cref="ResolvePrimaryButtonForeground"/> 取值。</summary>
    public static (byte A, byte R, byte G, byte B) PrimaryButtonForeground
        => (255, 10, 22, 32);

    /// <summary>顶栏条背景；暗主题取 <c>#1A1C21</c>；明色主题取 #F7F8FA。</summary>
    public static (byte A, byte R, byte G, byte B) HeaderBackground
        => (255, 26, 28, 33);

    /// <summary>次要按钮描边、分割线与细边（明/暗令牌见 <see cref="ResolveSecondaryBorder"/>）。</summary>
    public static (byte A, byte R, byte G, byte B) SecondaryBorder
        => AccountBrushTokensFallbackArgbPresenter.ChromeBorder;

    /// <summary>顶栏副标题等弱化正文。</summary>
    public static (byte A, byte R, byte G, byte B) Subtitle => AccountBrushTokensFallbackArgbPresenter.Subtitle;

    /// <summary>明色主题：CTA 保留深色字（与浅底同环境）。</summary>
    public static (byte A, byte R, byte G, byte B) LightPrimaryButtonForeground => (255, 26, 31, 38);

    /// <summary>明色主题顶栏底 <c>#FFF7F8FA</c>。</summary>
    public static (byte A, byte R, byte G, byte B) LightHeaderBackground => (255, 247, 248, 250);

    /// <summary>当前应用主题是否为明色。</summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// Passes the result through unchanged, so the title follows whatever theme rule the token
    /// presenter applies to body foreground.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveTitle()
        => AccountBrushTokensFallbackArgbPresenter.ResolveForeground();

    public static (byte A, byte R, byte G, byte B) ResolveAccent()
        => AccountBrushTokensFallbackArgbPresenter.ResolveAccent();

    /// <summary>
    /// Under the Light theme this returns (255, 26, 31, 38); under any other theme mode it returns
    /// (255, 10, 22, 32).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolvePrimaryButtonForeground()
        => IsLight ? LightPrimaryButtonForeground : PrimaryButtonForeground;

    /// <summary>
    /// Light gives (255, 247, 248, 250); any non-Light theme mode falls back to (255, 26, 28, 33),
    /// with no caching between calls.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveHeaderBackground()
        => IsLight ? LightHeaderBackground : HeaderBackground;

    /// <summary>与主按钮外缘、组间 Border 分割对齐（明/暗令牌）。</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSecondaryBorder()
        => AccountBrushTokensFallbackArgbPresenter.ResolveChromeBorder();

    /// <summary>副标题行写死灰色替换为等价 <see cref="AccountBrushTokensFallbackArgbPresenter.ResolveSubtitle"/>。</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSubtitle()
        => AccountBrushTokensFallbackArgbPresenter.ResolveSubtitle();
}
