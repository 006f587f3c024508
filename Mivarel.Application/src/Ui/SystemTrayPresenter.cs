/*
 * Supplies the tray's fixed texts and the pure decisions for tray enablement, close-to-tray, menu
 * and tooltip text, and the run-at-startup command. Startup paths pass through NormalizeExePath,
 * so BuildRunAtStartupValue and IsRunAtStartupEnabled write and compare the same trimmed, unquoted
 * form.
 */
using System;

namespace Mivarel.Application.Ui;

/// <summary>
/// 默认显示 ZENDAVIK 系统托盘 + 最小化到托盘行为的纯判定逻辑。
///
/// WPF 窗口、<c>NotifyIcon</c> 与注册表写入均不放在此类，
/// 避免 <c>DalsaLio.Application</c> 反向引用 WPF / WinForms。
/// </summary>
public static class SystemTrayPresenter
{
    public const string ToolTipText = "基金大师";

    /// <summary>托盘菜单：公募净值（基金分析 Section）。</summary>
    public const string PublicNavText = "公募净值";

    /// <summary>托盘菜单：集合理财净值（证券投资分析 Section）。</summary>
    public const string CollectiveNavText = "集合理财净值";

    /// <summary>托盘菜单：私募净值（私募分析 Section）。</summary>
    public const string PrivateNavText = "私募净值";

    /// <summary>托盘菜单：实时估值（基金估值 Section）。</summary>
    public const string GuZhiText = "实时估值";
    public const string RunAtStartupText = "开机启动";
    public const string CloseToTrayText = "关闭后最小化到托盘";
    public const string ShowWindowText = "显示主窗口";
    public const string HideWindowText = "隐藏到托盘";
    public const string ExitText = "退出";

    /// <summary>
    /// Value name under which the startup command is stored.
    /// </summary>
    public const string RunAtStartupValueName = "MIVAREL88基金大师";

    /// <summary>
    /// 默认启用托盘；环境变量值为 <c>0</c> 时关闭（回归与无托盘环境）。
    /// </summary>
    public static bool IsEnabled(string? environmentValue)
    {
        // Only the exact string "0" disables the tray. Null, empty, " 0" or "false" all leave it
        // enabled.
        return !string.Equals(environmentValue, "0", StringComparison.Ordinal);
    }

    /// <summary>
    /// 用户点 ✕ / Alt+F4 时：若托盘就绪且未请求真正退出，则隐藏窗口而非关闭应用。
    /// </summary>
    public static bool ShouldHideToTray(bool trayReady, bool realExitRequested, bool closeToTrayEnabled = true)
    {
        // If any one of the three inputs is false, the window closes normally.
        return trayReady && !realExitRequested && closeToTrayEnabled;
    }

    /// <summary>托盘菜单「显示/隐藏」动态文案（与可见性 / 最小化状态一致）。</summary>
    public static string ResolveShowHideMenuText(bool mainWindowVisible)
    {
        return mainWindowVisible ? HideWindowText : ShowWindowText;
    }

    /// <summary>托盘悬停文案：基础「基金大师」+ 可选行业数据同步状态副标题。</summary>
    public static string BuildToolTipText(string? syncStatusText)
    {
        if (string.IsNullOrWhiteSpace(syncStatusText))
        {
            return ToolTipText;
        }

        var trimmed = syncStatusText.Trim();
        // A status identical to the base text is not appended, which avoids "基金大师 · 基金大师".
        if (string.Equals(trimmed, ToolTipText, StringComparison.Ordinal))
        {
            return ToolTipText;
        }

        return ToolTipText + " · " + trimmed;
    }

    /// <summary>规范化开机启动命令中的 EXE 路径（去掉外层引号）。</summary>
    public static string NormalizeExePath(string? exePath)
    {
        // Whitespace is trimmed before the quotes, so ` "app.exe" ` gives app.exe. Whitespace
        // inside the quotes stays.
        return string.IsNullOrWhiteSpace(exePath)
            ? string.Empty
            : exePath.Trim().Trim('"');
    }

    /// <summary>
    /// 构建写入 HKCU Run 的命令行字符串。<c>exePath</c> 会自动加双引号。
    /// 规范化后为空（含空白字符串）时返回 <see cref="string.Empty"/>。
    /// </summary>
    public static string BuildRunAtStartupValue(string? exePath)
    {
        var normalized = NormalizeExePath(exePath);
        // Wrapping the path in quotes keeps a path with spaces as one command-line token.
        return normalized.Length == 0 ? string.Empty : "\"" + normalized + "\"";
    }

    /// <summary>判断当前 HKCU Run 中的开机启动状态是否与指定 EXE 路径一致。</summary>
    public static bool IsRunAtStartupEnabled(string? runValue, string? exePath)
    {
        var normalized = NormalizeExePath(exePath);
        // An unknown EXE path never counts as enabled, even when the stored value is also empty.
        if (normalized.Length == 0)
        {
            return false;
        }

        var normalizedCurrent = NormalizeExePath(runValue);
        // The comparison is case-insensitive, like Windows paths. A stored value with arguments
        // after the closing quote keeps that quote and the tail, so it will not match.
        return normalizedCurrent.Length > 0
            && string.Equals(normalizedCurrent, normalized, StringComparison.OrdinalIgnoreCase);
    }
}
