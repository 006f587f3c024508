using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 托盘 Win32 壳的诊断日志文案。
/// <para>
/// 固定常量与含两个动态参数的 soft-fail 模板：
/// <list type="bullet">
///   <item><description><c>create soft-fail {ExceptionType}: {Message}</c>（<see cref="BuildCreateSoftFailLog"/>）— 创建托盘图标失败时的诊断日志。</description></item>
///   <item><description><c>show soft-fail {ExceptionType}: {Message}</c>（<see cref="BuildShowSoftFailLog"/>）— 更新托盘图标失败时的诊断日志。</description></item>
///   <item><description><c>dispose soft-fail {ExceptionType}: {Message}</c>（<see cref="BuildDisposeSoftFailLog"/>）— 释放托盘图标失败时的诊断日志。</description></item>
/// </list>
/// </para>
/// <para>
/// 本类保持无状态、纯 BCL（仅 <see cref="CultureInfo.InvariantCulture"/>），方便 ut 断言
/// 快照与多次并发调用都稳定。
/// </para>
/// </summary>
public static class TrayDiagLogPresenter
{
    /// <summary>
    /// 关闭按钮被拦截、窗口隐藏到托盘时的诊断常量。
    /// </summary>
    public const string WindowCloseInterceptedLog = "window close intercepted -> hidden to tray";

    /// <summary>
    /// 环境变量 MIVAREL88_TRAY=0 禁用托盘时的诊断常量。
    /// </summary>
    public const string DisabledByEnvLog = "disabled by MIVAREL88_TRAY=0";

    /// <summary>
    /// Unpackaged 路径创建托盘成功时的诊断常量。
    /// </summary>
    public const string CreatedUnpackagedIconLog = "created (unpackaged, icon=AppIcon.ico)";

    /// <summary>
    /// 从托盘图标恢复主窗口时的诊断常量。
    /// </summary>
    public const string ShowMainWindowFromTrayLog = "show main window from tray";

    /// <summary>
    /// 创建托盘 soft-fail 模板：
    /// <c>create soft-fail {exceptionType}: {message}</c>。
    /// 两个动态参数：<paramref name="exceptionType"/> 形如 <c>InvalidOperationException</c>，
    /// <paramref name="message"/> 为异常 Message（由调用点原样透传）。
    /// </summary>
    public static string BuildCreateSoftFailLog(string exceptionType, string message)
        => FormattableString.Invariant($"create soft-fail {exceptionType}: {message}");

    /// <summary>
    /// 显示/更新托盘 soft-fail 模板：
    /// <c>show soft-fail {exceptionType}: {message}</c>。
    /// </summary>
    public static string BuildShowSoftFailLog(string exceptionType, string message)
        => FormattableString.Invariant($"show soft-fail {exceptionType}: {message}");

    /// <summary>
    /// 释放托盘 soft-fail 模板：
    /// <c>dispose soft-fail {exceptionType}: {message}</c>。
    /// </summary>
    public static string BuildDisposeSoftFailLog(string exceptionType, string message)
        => FormattableString.Invariant($"dispose soft-fail {exceptionType}: {message}");
}
