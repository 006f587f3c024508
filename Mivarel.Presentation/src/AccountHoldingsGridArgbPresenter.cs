using Mivarel.Application.Ui;
using System.Numerics;

namespace Mivarel.Presentation;

/// <summary>
/// 持仓表网格/报表条 ARGB（与 WinForms <c>GridColors</c> 对齐）；纯数据，不经 Uno <c>Color</c>。
/// </summary>
public static class AccountHoldingsGridArgbPresenter
{
    /// <summary>
    /// 报表条蓝（WinForms 与 XAML 双处）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ReportBarBlue => (255, 64, 128, 255);

    /// <summary>
    /// 报表条 0 份（WinForms 橙色）。
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ZeroShare => (255, 160, 120, 40);

    /// <summary>
    /// This colour is used only when the theme gives no grid line colour. The dark variant applies
    /// to every non-Light theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) GridLineFallback => (255, 48, 52, 59);

    public static (byte A, byte R, byte G, byte B) LightGridLineFallback => (255, 213, 219, 227);

    /// <summary>
    /// 当前主题是否为浅色（决定 <see cref="ResolveGridLineFallback" /> 的回退色）。
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveReportBarBlue() => ReportBarBlue;

    public static (byte A, byte R, byte G, byte B) ResolveZeroShare() => ZeroShare;

    public static (byte A, byte R, byte G, byte B) ResolveGridLineFallback() =>
        IsLight ? LightGridLineFallback : GridLineFallback;
}
