/*
 * Exposes the network health labels and degraded tooltip texts as localized strings, each looked
 * up through UiMessages.Get with the Chinese text as fallback. The properties run the lookup on
 * every access rather than caching. The two Format methods fill the placeholder using the current
 * culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>网络健康中文 bare-label / degraded / countdown 文案出处。</summary>
public static class StatusBarNetworkHealthCopyPresenter
{
    /// <summary><c>"正常"</c> / <c>"降级"</c> / <c>"离线"</c> / <c>"重连…"</c> / <c>"未知"</c>。</summary>
    public static string LabelOnline => UiMessages.Get("NetworkHealthOnline", "正常");

    /// <summary>
    /// These keys and fallbacks are repeated literally in StatusBarNetworkHealthTextPresenter, so
    /// wording stays in step only if both are edited together.
    /// </summary>
    public static string LabelDegraded => UiMessages.Get("NetworkHealthDegraded", "降级");

    public static string LabelOffline => UiMessages.Get("NetworkHealthOffline", "离线");

    public static string LabelReconnecting => UiMessages.Get("NetworkHealthReconnecting", "重连…");

    public static string LabelUnknown => UiMessages.Get("NetworkHealthUnknown", "未知");

    /// <summary>ToolTip 缺省 degraded 路径。</summary>
    public static string DegradedTipPlain => UiMessages.Get("NetworkHealthDegradedTip", "降级：基金公司名单未就绪，点击重试。");

    /// <summary>Reconnecting countdown：<c>"重连 {0}s"</c>，按 CultureInfo.CurrentCulture 格式化。</summary>
    public static string FormatReconnectingCountdown(int secondsUntilRetry) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NetworkHealthReconnectingSeconds", "重连 {0}s"), secondsUntilRetry);

    /// <summary>Degraded + CRM 最近一次拉取原因（format <c>"降级：基金公司名单未就绪（{0}）。点击重试。"</c>）。</summary>
    public static string FormatDegradedTipWithReason(string reason) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NetworkHealthDegradedTipWithReason", "降级：基金公司名单未就绪（{0}）。点击重试。"), reason);
}
