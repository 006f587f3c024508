/*
 * Holds fixed ARGB tuples for the report chart and its chrome, as a default palette and a Light
 * palette. It picks between them by the current UI theme. Each Resolve method reads IsLight on
 * every call, so nothing is cached here and a theme change shows up the next time a colour is
 * resolved. Callers get plain byte tuples and convert them to their own brush or colour type.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Chart/chrome ARGB; UI layer should consume these rather than hard-coding slate hex.</summary>
public static class AccountReportChromeArgbPresenter
{
    /// <summary>报告按钮激活态强调色（#0E89D8）。</summary>
    public static (byte A, byte R, byte G, byte B) Accent => (255, 14, 137, 216);

    /// <summary>
    /// Opaque white text drawn on top of the accent colour.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) AccentForeground => (255, 255, 255, 255);

    public static (byte A, byte R, byte G, byte B) Grid => (255, 48, 52, 59);

    public static (byte A, byte R, byte G, byte B) Label => (255, 138, 147, 158);

    /// <summary>红涨绿跌：涨用暖红、跌用翠绿。</summary>
    public static (byte A, byte R, byte G, byte B) ProfitUp => (255, 255, 59, 66);

    /// <summary>
    /// Partner to ProfitUp under the red-up, green-down convention: green marks a fall.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ProfitDown => (255, 18, 184, 134);

    /// <summary>
    /// Neutral grey for no change.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ProfitFlat => (255, 139, 149, 163);

    /// <summary>
    /// Blue highlight for the summary row.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) SummaryRow => (255, 64, 140, 255);

    /// <summary>
    /// The light theme reuses exactly the same accent and foreground as the default palette.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightAccent => (255, 14, 137, 216);

    public static (byte A, byte R, byte G, byte B) LightAccentForeground => (255, 255, 255, 255);

    public static (byte A, byte R, byte G, byte B) LightGrid => (255, 213, 219, 227);

    public static (byte A, byte R, byte G, byte B) LightLabel => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightProfitUp => (255, 198, 40, 40);

    public static (byte A, byte R, byte G, byte B) LightProfitDown => (255, 7, 117, 64);

    /// <summary>
    /// Same value as LightLabel, so flat figures read like ordinary label text in the light theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightProfitFlat => (255, 91, 101, 114);

    public static (byte A, byte R, byte G, byte B) LightSummaryRow => (255, 30, 100, 210);

    /// <summary>
    /// True only for UiThemeMode.Light; every other theme value resolves to the default palette.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveAccent() => IsLight ? LightAccent : Accent;

    public static (byte A, byte R, byte G, byte B) ResolveAccentForeground() => IsLight ? LightAccentForeground : AccentForeground;

    public static (byte A, byte R, byte G, byte B) ResolveGrid() => IsLight ? LightGrid : Grid;

    public static (byte A, byte R, byte G, byte B) ResolveLabel() => IsLight ? LightLabel : Label;

    public static (byte A, byte R, byte G, byte B) ResolveProfitUp() => IsLight ? LightProfitUp : ProfitUp;

    public static (byte A, byte R, byte G, byte B) ResolveProfitDown() => IsLight ? LightProfitDown : ProfitDown;

    public static (byte A, byte R, byte G, byte B) ResolveProfitFlat() => IsLight ? LightProfitFlat : ProfitFlat;

    public static (byte A, byte R, byte G, byte B) ResolveSummaryRow() => IsLight ? LightSummaryRow : SummaryRow;
}
