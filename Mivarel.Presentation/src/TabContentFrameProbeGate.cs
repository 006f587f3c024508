using System;

namespace Mivarel.Presentation;

/// <summary>
/// Tab 内容切换 frame-lag 探针开关（Pc MainWindow.SurfaceSwitchProbe.cs）。
/// 读 process 级环境变量 <c>MIVAREL88_TAB_PROBE=1</c>。
/// </summary>
public static class TabContentFrameProbeGate
{
    /// <summary>
    /// Only the exact value "1" turns the probe on; "true", " 1" or "01" all leave it off.
    /// </summary>
    public const string EnvName = "MIVAREL88_TAB_PROBE";

    /// <summary>
    /// The variable is read again on every access, so a change made to the process environment
    /// while running takes effect on the next check.
    /// </summary>
    public static bool IsEnabled =>
        string.Equals(Environment.GetEnvironmentVariable(EnvName), "1", StringComparison.Ordinal);
}
