/*
 * Chooses the network health pill label and icon tooltip from a health state, a retry countdown
 * and an optional failure reason. FormatToolTip builds on FormatLabel and only departs from it in
 * the degraded state, where it picks a plain tip or one embedding the trimmed reason. Text comes
 * from UiMessages.Get with Chinese fallbacks, formatted with the current culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 网络健康 pill 中文 bare-label（"正常/降级/离线/重连 {0}s"/"未知"）与降级 ToolTip 源头。
/// <para>
/// 调用方直接调 <c>FormatLabel</c> / <c>FormatToolTip</c>，无需引用 UI 控件（如 <c>TextBlock</c>）。
/// </para>
/// </summary>
public static class StatusBarNetworkHealthTextPresenter
{
    /// <summary>按网络健康态返回 bare-label 文本。</summary>
    public static string FormatLabel(StatusBarNetworkHealthState state, int secondsUntilRetry)
    {
        // A countdown of 0 or less shows the bare reconnecting label instead of a countdown; any
        // state outside the four named ones gets the unknown label.
        return state switch
        {
            StatusBarNetworkHealthState.Online => UiMessages.Get("NetworkHealthOnline", "正常"),
            StatusBarNetworkHealthState.Degraded => UiMessages.Get("NetworkHealthDegraded", "降级"),
            StatusBarNetworkHealthState.Offline => UiMessages.Get("NetworkHealthOffline", "离线"),
            StatusBarNetworkHealthState.Reconnecting => secondsUntilRetry > 0
                ? string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NetworkHealthReconnectingSeconds", "重连 {0}s"), secondsUntilRetry)
                : UiMessages.Get("NetworkHealthReconnecting", "重连…"),
            _ => UiMessages.Get("NetworkHealthUnknown", "未知"),
        };
    }

    /// <summary>
    /// 图标 ToolTip 文本：非 degraded 与 bare-label 等价；degraded 叠加 CRM 失败原因。
    /// </summary>
    public static string FormatToolTip(StatusBarNetworkHealthState state, int secondsUntilRetry, string? crmFailureReason = null)
    {
        var label = FormatLabel(state, secondsUntilRetry);
        if (state != StatusBarNetworkHealthState.Degraded)
        {
            return label;
        }

        // Null, empty or whitespace reasons all give the plain tip; a reason such as " timeout "
        // is trimmed before insertion.
        var normalizedReason = crmFailureReason?.Trim();
        if (string.IsNullOrWhiteSpace(normalizedReason))
        {
            return UiMessages.Get("NetworkHealthDegradedTip", "降级：基金公司名单未就绪，点击重试。");
        }

        return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NetworkHealthDegradedTipWithReason", "降级：基金公司名单未就绪（{0}）。点击重试。"), normalizedReason);
    }
}
