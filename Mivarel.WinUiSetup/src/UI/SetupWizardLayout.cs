using System.Drawing;

namespace Mivarel.WinUiSetup.UI;

/// <summary>
/// 向导各控件的逻辑坐标（96 DPI，AutoScaleMode.Dpi 负责放大）：左右各留 24px，正文宽 512px；
/// header 与正文同一左缘，缺 logo 时品牌字左移顶替 logo 位。
/// </summary>
internal static class SetupWizardLayout
{
    private const int Left = 24;
    private const int BodyWidth = 512;
    private const int FooterTop = 300;

    public static readonly Size ClientSize = new(Left + BodyWidth + Left, 356);

    public static readonly Point LogoLocation = new(Left, 18);
    public static readonly Size LogoSize = new(40, 40);

    public static Point ProductLocation(bool hasLogo) => hasLogo ? new Point(Left + 40 + 12, 18) : new Point(Left, 18);

    public static readonly Size ProductSize = new(320, 40);

    public static readonly Point HeaderRuleLocation = new(Left, 72);
    public static readonly Size HeaderRuleSize = new(BodyWidth, 1);

    public static readonly Point TitleLocation = new(Left, 92);
    public static readonly Size TitleSize = new(BodyWidth, 24);

    public static readonly Point PathHostLocation = new(Left, 126);
    public static readonly Size PathHostSize = new(BodyWidth - 96 - 8, 34);
    public static readonly Point BrowseLocation = new(Left + BodyWidth - 96, 126);
    public static readonly Size BrowseSize = new(96, 34);

    public static readonly Point DesktopShortcutLocation = new(Left, 176);
    public static readonly Point StartMenuShortcutLocation = new(Left, 204);
    public static readonly Size ShortcutSize = new(260, 24);

    public static readonly Point StageTextLocation = new(Left, 126);
    public static readonly Size StageTextSize = new(BodyWidth, 24);
    public static readonly Point ProgressBarLocation = new(Left, 140);
    public static readonly Size ProgressBarSize = new(BodyWidth, 6);
    public static readonly Point PercentLocation = new(Left + BodyWidth - 80, 154);
    public static readonly Size PercentSize = new(80, 20);

    public static readonly Point DonePathLocation = new(Left, 126);
    public static readonly Size DonePathSize = new(BodyWidth, 24);
    public static readonly Point HintLocation = new(Left, 156);
    public static readonly Size HintSize = new(BodyWidth, 20);
    public static readonly Point LaunchCheckLocation = new(Left, 190);
    public static readonly Size LaunchCheckSize = new(260, 24);

    public static readonly Point RetryLocation = new(Left, FooterTop);
    public static readonly Size RetrySize = new(88, 34);
    public static readonly Point SecondaryLocation = new(Left + BodyWidth - 88 - 10 - 96, FooterTop);
    public static readonly Size SecondarySize = new(96, 34);
    public static readonly Point PrimaryLocation = new(Left + BodyWidth - 88, FooterTop);
    public static readonly Size PrimarySize = new(88, 34);
}
