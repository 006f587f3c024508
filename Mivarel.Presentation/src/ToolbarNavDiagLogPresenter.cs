using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="ToolbarNavDiag"/> 日志**行文案**。把字符串模板从 XAML.cs 抽出来，入参为
/// <c>string</c> 与 <c>long</c>，输出字符串。
///
/// <para>**为什么抽 Presenter**：原 <c>ToolbarNavDiag</c> 内嵌
/// <c>$"tag={tag} route={route} tick={ts}"</c>，与 XAML UI 命中绑定死；抽出来后
/// <c>TimerBuyNavDiagLifecycleTests</c> 可以直接 xUnit 断言模板，无需加载 XAML。</para>
///
/// <para>三处行：</para>
/// <list type="bullet">
///   <item><description><see cref="BuildSelectLog"/>：默认菜单 + 键盘快捷键共用，固定模板
///   <c>"tag={tag} route={route} tick={tick}"</c>（与原 <c>ToolbarNavDiag.Log</c> 一一对应）。</description></item>
///   <item><description><see cref="BuildClickKeyboardFallbackLog"/>：键盘选中后对 UI 按钮补一次
///   <c>PerformClick</c> 时，<see cref="ToolbarNavDiag.LogClickPath"/> 使用的 keyboard fallback 分支
///   （<c>"tag={tag} route={route} path=keyboard-fallback"</c>）。</description></item>
///   <item><description>pointer 分支**无专属行**：<c>LogClickPath</c> 的 pointer 路径在
///   <c>ToolbarPointerLifecyclePresenter.Decision.ClearPointerId == false</c> 时根本不会发出日志，
///   <c>ToolbarNavDiag.cs</c> 直接传 <c>null</c> 给 <c>Log</c>，不走本类。</description></item>
/// </list>
/// </summary>
public static class ToolbarNavDiagLogPresenter
{
    /// <summary>
    /// 默认菜单 / 快捷键共用的选中行（对齐原 <c>ToolbarNavDiag.Log</c>）：<c>"tag=X route=Y tick=Z"</c>
    /// （<see cref="CultureInfo.InvariantCulture"/>，本地化界面文案走 UiMessages；内部字段保持
    /// 英文/机器可读），由 <c>ToolbarNavDiag.Log</c> 调用
    /// <see cref="DebugLog.Append"/>。
    /// </summary>
    public static string BuildSelectLog(string tag, string route, long tick) =>
        string.Create(CultureInfo.InvariantCulture, $"tag={tag} route={route} tick={tick}");

    /// <summary>
    /// 键盘选中按钮后，<c>LogClickPath</c> 发出的 keyboard fallback 行（不带 tick；对齐原
    /// <c>ToolbarNavDiag.LogClickPath</c> 的 else 分支）。
    /// </summary>
    public static string BuildClickKeyboardFallbackLog(string tag, string route) =>
        string.Create(CultureInfo.InvariantCulture, $"tag={tag} route={route} path=keyboard-fallback");
}
