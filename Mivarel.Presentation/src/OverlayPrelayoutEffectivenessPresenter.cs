using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 浮层面板预布局是否生效的判定与日志拼接（纯函数）。
/// </summary>
public static class OverlayPrelayoutEffectivenessPresenter
{
    /// <summary>
    /// 实际宽或高不大于 0，或布局耗时不大于 0 时视为未生效。
    /// </summary>
    public static bool IsIneffective(double actualWidth, double actualHeight, long updateLayoutMs)
        => actualWidth <= 0
           || actualHeight <= 0
           || updateLayoutMs <= 0;

    /// <summary>
    /// 主内容因登录页而折叠时跳过预布局。
    /// </summary>
    public static bool ShouldSkipPrelayoutWhenHostCollapsed(bool mainContentCollapsedForLogin) =>
        mainContentCollapsedForLogin;

    /// <summary>
    /// 尺寸文本 <c>{宽:F0}x{高:F0}</c>（InvariantCulture）。
    /// </summary>
    public static string FormatSize(double actualWidth, double actualHeight) =>
        string.Create(CultureInfo.InvariantCulture, $"{actualWidth:F0}x{actualHeight:F0}");

    /// <summary>
    /// 拼装 <c>[{isoNow}] surface-prewarm overlay-prelayout panel={panelType} size={size} updateLayoutMs={ms}</c> 一行日志。
    /// </summary>
    public static string BuildAttemptLog(string isoNow, string panelTypeName, string sizeText, long updateLayoutMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm overlay-prelayout panel={panelTypeName} size={sizeText} updateLayoutMs={updateLayoutMs}");

    /// <summary>
    /// 拼装 <c>[{isoNow}] surface-prewarm overlay-prelayout SKIPPED panel={panelType} reason=login-host-collapsed</c> 一行日志。
    /// </summary>
    public static string BuildSkippedLoginCollapseLog(string isoNow, string panelTypeName) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm overlay-prelayout SKIPPED panel={panelTypeName} reason=login-host-collapsed");

    /// <summary>
    /// 拼装未生效告警日志，尾两段来自 <c>MainWindowSurfacePrewarmCopyPresenter.OverlayPrelayoutIneffectiveA/B</c>。
    /// </summary>
    public static string BuildIneffectiveWarnLog(string panelTypeName, string sizeText, long updateLayoutMs) =>
        $"overlay pre-layout INEFFECTIVE panel={panelTypeName} size={sizeText} updateLayoutMs={updateLayoutMs} "
        + MainWindowSurfacePrewarmCopyPresenter.OverlayPrelayoutIneffectiveA
        + MainWindowSurfacePrewarmCopyPresenter.OverlayPrelayoutIneffectiveB;

    /// <summary>
    /// 拼装失败日志：<c>overlay pre-layout fail: {exceptionType}: {message}</c>。
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"overlay pre-layout fail: {exceptionType}: {message}");
}
