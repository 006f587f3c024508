/*
 * Maps a diagnosis severity to an ARGB tuple, choosing a dark-theme or light-theme palette by
 * reading the current theme on every call. Resolve picks the pair for Ok or Alert and falls back
 * to the Warn pair for any other severity value. ResolveSoft reuses Resolve's RGB and replaces
 * only the alpha.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>诊断严重度色块：按 <see cref="UiTypography.Current"/> 明暗主题解析 ARGB（与 UiOklabColors 配色一致，纯 Entity 可测）。</summary>
public static class AccountDiagnosisSeverityArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Ok => (255, 46, 140, 90);

    public static (byte A, byte R, byte G, byte B) Alert => (255, 180, 56, 56);

    public static (byte A, byte R, byte G, byte B) Warn => (255, 140, 110, 40);

    /// <summary>明色主题偏深主色（低明度背景上可读）。</summary>
    public static (byte A, byte R, byte G, byte B) LightOk => (255, 7, 117, 64);

    public static (byte A, byte R, byte G, byte B) LightAlert => (255, 198, 40, 40);

    public static (byte A, byte R, byte G, byte B) LightWarn => (255, 180, 120, 20);

    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// The theme is checked inside each arm rather than cached, so a theme switch applies on the
    /// next call; for example, Alert under Light yields (255, 198, 40, 40).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) Resolve(AccountDiagnosisSeverity severity)
        => severity switch
        {
            AccountDiagnosisSeverity.Ok => IsLight ? LightOk : Ok,
            AccountDiagnosisSeverity.Alert => IsLight ? LightAlert : Alert,
            _ => IsLight ? LightWarn : Warn,
        };

    /// <summary>详情条左侧软色底（较低 alpha，便于与深色正文区分）。</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSoft(AccountDiagnosisSeverity severity, byte alpha = 48)
    {
        (_, byte r, byte g, byte b) = Resolve(severity);
        // With the default alpha of 48, Warn under the dark theme gives (48, 140, 110, 40), so
        // only alpha differs from Resolve.
        return (alpha, r, g, b);
    }
}
