/*
 * Holds the installer's shared palette and four cached fonts. Colors are parsed once from
 * six-digit hex strings, and fonts are built once when the type initializes, so every accessor
 * hands the same instance to all controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mivarel.WinUiSetup.UI;

/// <summary>安装向导视觉常量：禅意留白 / 冷静墨蓝青色；无外部依赖。</summary>
internal static class SetupTheme
{
    public static readonly Color Bg = FromHex("FFFFFF");
    public static readonly Color Surface = FromHex("F7F8FA");
    public static readonly Color Border = FromHex("E3E5E9");
    public static readonly Color BorderStrong = FromHex("D0D3D9");
    public static readonly Color Text = FromHex("1F2023");
    public static readonly Color TextMuted = FromHex("6B6F76");
    public static readonly Color Accent = FromHex("0078D4");
    public static readonly Color AccentHover = FromHex("006CBE");
    public static readonly Color AccentDown = FromHex("0060A8");
    public static readonly Color AccentOff = FromHex("F0F2F5");
    public static readonly Color AccentSoft = FromHex("E8F2FC");
    /// <summary>进度条槽底：极淡中性灰，无卡片背景。</summary>
    public static readonly Color Track = FromHex("EDEFF2");

    /// <summary>
    /// These Font objects are shared and never disposed here, so callers must not dispose what
    /// Product(), Title(), Body() or Meta() return.
    /// </summary>
    private static readonly Font ProductFont = CreateFont(18f, FontStyle.Bold);
    private static readonly Font TitleFont = CreateFont(15f, FontStyle.Bold);
    private static readonly Font BodyFont = CreateFont(10f, FontStyle.Regular);
    private static readonly Font MetaFont = CreateFont(9f, FontStyle.Regular);

    public static Font Product() => ProductFont;

    public static Font Title() => TitleFont;

    public static Font Body() => BodyFont;

    public static Font Meta() => MetaFont;

    private static Font CreateFont(float size, FontStyle style)
    {
        try
        {
            return new Font("Segoe UI", size, style, GraphicsUnit.Point);
        }
        catch
        {
            // If constructing the preferred face throws, the generic sans-serif family is used at
            // the same size and style.
            return new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point);
        }
    }

    /// <summary>
    /// Reads characters 0–1, 2–3 and 4–5 as red, green and blue in base 16, with full alpha. For
    /// example, "0078D4" gives (0, 120, 212). A leading '#' or fewer than six characters would
    /// throw.
    /// </summary>
    private static Color FromHex(string hex)
        => Color.FromArgb(
            Convert.ToInt32(hex.Substring(0, 2), 16),
            Convert.ToInt32(hex.Substring(2, 2), 16),
            Convert.ToInt32(hex.Substring(4, 2), 16));
}
