/*
 * Holds fixed ARGB tuples for the three link-monitor row statuses, in a dark set and a light set.
 * Each Resolve method reads the current UI theme again on every call, so a theme change applies at
 * the next call.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class LinkMonitorArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Ok => (255, 0, 212, 200);
    public static (byte A, byte R, byte G, byte B) Fail => (255, 255, 107, 107);
    public static (byte A, byte R, byte G, byte B) Skip => (255, 154, 166, 184);

    public static (byte A, byte R, byte G, byte B) LightOk => (255, 0, 137, 123);
    public static (byte A, byte R, byte G, byte B) LightFail => (255, 198, 40, 40);
    public static (byte A, byte R, byte G, byte B) LightSkip => (255, 91, 101, 114);

    /// <summary>
    /// Only UiThemeMode.Light picks the light tuples; any other theme mode falls back to the dark
    /// set.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveOk() => IsLight ? LightOk : Ok;
    public static (byte A, byte R, byte G, byte B) ResolveFail() => IsLight ? LightFail : Fail;
    public static (byte A, byte R, byte G, byte B) ResolveSkip() => IsLight ? LightSkip : Skip;
}
