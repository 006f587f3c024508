/*
 * Supplies the realtime-link display strings for the account page as static members that hold no
 * state. Fixed texts and most templates are read through UiMessages.Get with a key and a Chinese
 * default. Format* methods fill those templates with string.Format under the invariant culture,
 * reusing AccountRealtimeLead, the tail texts defined here and shared pieces from
 * AccountRemoteFailureCopyPresenter and AccountStatusCopyPresenter. The texts form families of
 * mode labels, hints, refresh-status lines and mid (in-page) lines, most covering timeout,
 * network, too-many-requests, server and unknown cases, and AccountRealtimeStatusTextHelper picks
 * which member to call.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 账户实时链路文案展示器（Wpf）：
/// 收口实时校准/降级/重连/失败提示文本，保持 Wpf 对业务规则的零判定。
/// </summary>
public static class AccountRealtimeCopyPresenter
{
    /// <summary>
    /// Expression-bodied getters, so every read calls UiMessages.Get again instead of caching.
    /// These four labels are what the helper returns for the SSE, fallback, reconnecting and
    /// stopped modes.
    /// </summary>
    public static string ModeSse
        => UiMessages.Get("AccountRealtimeModeSse", "实时模式：SSE");

    public static string ModeFallback
        => UiMessages.Get("AccountRealtimeModeFallback", "实时模式：轮询降级");

    public static string ModeReconnecting
        => UiMessages.Get("AccountRealtimeModeReconnecting", "实时模式：重连中");

    public static string ModeStopped
        => UiMessages.Get("AccountRealtimeModeStopped", "实时模式：已停止");

    /// <summary>
    /// Prefix for the mid status lines. Templates place it at {0}, and the plain concatenations put
    /// it first.
    /// </summary>
    public static string AccountRealtimeLead
        => UiMessages.Get("AccountRealtimeAccountRealtimeLead", "账户实时：");

    public static string CalibratedAssetsHint
        => UiMessages.Get("AccountRealtimeCalibratedAssetsHint", "实时增量已校准，当前资产视图已与最新快照对齐。");

    public static string CalibratedReportHint
        => UiMessages.Get("AccountRealtimeCalibratedReportHint", "实时增量已校准，当前报表已与最新统计对齐。");

    public static string ReconnectingMid
        => UiMessages.Get("AccountRealtimeReconnectingMid", "账户实时：正在自动重连");

    /// <summary>
    /// Timeout has fixed texts for the fallback and disconnected mid lines and for the fallback
    /// hint, while the other kinds go through Format* methods.
    /// </summary>
    public static string FallbackMidTimeout
        => UiMessages.Get("AccountRealtimeFallbackMidTimeout", "账户实时：SSE 超时，已降级为轮询同步");

    public static string DisconnectedMidTimeout
        => UiMessages.Get("AccountRealtimeDisconnectedMidTimeout", "账户实时：连接超时，已停止增量同步");

    public static string FallbackChannelTimeoutHint
        => UiMessages.Get("AccountRealtimeFallbackChannelTimeoutHint", "实时通道超时，已自动降级为轮询校准。");

    /// <summary>
    /// Appended straight after the stamp by FormatFallbackRefreshStatus and
    /// FormatDisconnectedRefreshStatus, with no template around it.
    /// </summary>
    public static string FallbackRefreshTail
        => UiMessages.Get("AccountRealtimeFallbackRefreshTail", "（实时已降级为轮询）");

    public static string DisconnectedRefreshTail
        => UiMessages.Get("AccountRealtimeDisconnectedRefreshTail", "（实时连接中断，增量同步已停止）");

    /// <summary>
    /// Serves as the bracketed reason in FormatDisconnectedHintServer in place of a shared failure
    /// reason.
    /// </summary>
    public static string DisconnectedHintServerReason
        => UiMessages.Get("AccountRealtimeDisconnectedHintServerReason", "服务异常");

    public static string DisconnectedHintManualRefreshTail
        => UiMessages.Get("AccountRealtimeDisconnectedHintManualRefreshTail", "请稍后手动刷新。");

    /// <summary>
    /// Inserted by the server-error fallback hint and the server fallback and disconnected mid
    /// lines. In the mid lines the trace suffix follows it directly.
    /// </summary>
    public static string WatchTraceIdTail
        => UiMessages.Get("AccountRealtimeWatchTraceIdTail", "请关注 trace_id");

    /// <summary>
    /// Failure hints are the tab texts for a failed calibration. Timeout only appends the
    /// check-network tail and has no separate reason slot.
    /// </summary>
    public static string FormatFailureHintTimeout()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureHintTimeout", "实时校准超时，{0}。"),
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);

    public static string FormatFailureHintNetwork()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureHintNetwork", "实时校准失败：{0}，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonNetwork,
            AccountRemoteFailureCopyPresenter.RecoveryNetwork);

    public static string FormatFailureHintTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureHintTooMany", "实时校准{0}，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);

    /// <summary>
    /// The raw reason goes in parentheses between the server-unavailable tail and the
    /// unknown-recovery text. For example, reason "E1" yields tail, then "（E1）", then the recovery.
    /// </summary>
    public static string FormatFailureHintServer(string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureHintServer", "实时校准{0}（{1}），{2}。"),
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            reason,
            AccountRemoteFailureCopyPresenter.RecoveryUnknown);

    /// <summary>
    /// Unknown kinds show whatever reason and recovery are passed in; the helper supplies
    /// feedback.Reason and feedback.RecoveryHint.
    /// </summary>
    public static string FormatFailureHintUnknown(string reason, string recovery)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureHintUnknown", "实时校准失败：{0}，{1}。"),
            reason,
            recovery);

    public static string FormatFailureMidTimeout()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureMidTimeout", "{0}快照校准超时，{1}"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);

    /// <summary>
    /// Built by direct concatenation with a literal full-width comma and no key of its own, so only
    /// the lead and the two shared pieces are looked up.
    /// </summary>
    public static string FormatFailureMidNetwork()
        => AccountRealtimeLead
           + AccountRemoteFailureCopyPresenter.ReasonNetwork
           + "，"
           + AccountRemoteFailureCopyPresenter.RecoveryNetwork;

    public static string FormatFailureMidTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFailureMidTooMany", "{0}校准{1}，{2}"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);

    /// <summary>
    /// The lead, the server recovery text and the trace suffix are joined with no separator. An
    /// empty suffix leaves just the first two.
    /// </summary>
    public static string FormatFailureMidServer(string traceSuffix)
        => AccountRealtimeLead
           + AccountRemoteFailureCopyPresenter.RecoveryServer
           + traceSuffix;

    public static string FormatFailureMidUnknown(string reason, string recovery)
        => AccountRealtimeLead + reason + "，" + recovery;

    /// <summary>
    /// Delta texts report an increment that still awaits snapshot calibration. From the helper,
    /// eventType arrives trimmed, or as UNKNOWN when blank.
    /// </summary>
    public static string FormatDeltaHint(string eventType)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDeltaHint", "收到实时增量({0})，等待快照校准。"),
            eventType);

    /// <summary>
    /// Refresh-status lines start with RecentRefreshLead and the stamp, then add a parenthesised
    /// note.
    /// </summary>
    public static string FormatDeltaRefreshStatus(string stamp, string eventType)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDeltaRefreshStatus", "{0}{1}（收到增量 {2}，等待校准）"),
            AccountStatusCopyPresenter.RecentRefreshLead,
            stamp,
            eventType);

    public static string FormatDeltaMid(string eventType)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDeltaMid", "{0}收到 {1} 增量，等待快照校准"),
            AccountRealtimeLead,
            eventType);

    /// <summary>
    /// The trace suffix sits right after the success wording inside the brackets, so an empty
    /// suffix closes them with no gap.
    /// </summary>
    public static string FormatCalibratedRefreshStatus(string stamp, string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatCalibratedRefreshStatus", "{0}{1}（实时校准成功{2}）"),
            AccountStatusCopyPresenter.RecentRefreshLead,
            stamp,
            traceSuffix);

    public static string FormatCalibrationFailureRefreshStatus(string stamp, string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatCalibrationFailureRefreshStatus", "{0}{1}（实时校准失败：{2}）"),
            AccountStatusCopyPresenter.RecentRefreshLead,
            stamp,
            reason);

    /// <summary>
    /// Snapshot version and trace suffix are adjacent inside the brackets. The helper passes "-"
    /// for a blank version and an empty string for a null suffix.
    /// </summary>
    public static string FormatCalibratedMid(string snapshotVersion, string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatCalibratedMid", "{0}已完成快照校准（{1}{2}）"),
            AccountRealtimeLead,
            snapshotVersion,
            traceSuffix);

    public static string FormatFallbackHintNetwork()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackHintNetwork", "实时通道异常（{0}），已自动降级为轮询校准。"),
            AccountRemoteFailureCopyPresenter.ReasonNetwork);

    /// <summary>
    /// The too-many and server fallback hints share one default template under distinct keys. The
    /// inserted pieces differ: the rate-limit reason plus its recovery, or the server-unavailable
    /// tail plus the trace-id tail.
    /// </summary>
    public static string FormatFallbackHintTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackHintTooMany", "实时通道{0}，已自动降级为轮询校准，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);

    public static string FormatFallbackHintServer()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackHintServer", "实时通道{0}，已自动降级为轮询校准，{1}。"),
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            WatchTraceIdTail);

    public static string FormatFallbackHintUnknown(string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackHintUnknown", "实时通道不可用（{0}），已自动降级为轮询校准。"),
            reason);

    /// <summary>
    /// Lead, stamp and fixed tail are concatenated. The stamp is the caller's trimmed refreshAt or
    /// the current time formatted by the helper.
    /// </summary>
    public static string FormatFallbackRefreshStatus(string stamp)
        => AccountStatusCopyPresenter.RecentRefreshLead + stamp + FallbackRefreshTail;

    public static string FormatFallbackMidNetwork()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackMidNetwork", "{0}SSE {1}，已降级为轮询同步"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.ReasonNetwork);

    /// <summary>
    /// Same default template as the network variant but under its own key, filled with the
    /// rate-limit reason.
    /// </summary>
    public static string FormatFallbackMidTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackMidTooMany", "{0}SSE {1}，已降级为轮询同步"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.ReasonTooMany);

    /// <summary>
    /// Four slots: lead, server-unavailable tail, trace-id tail, and then the trace suffix with no
    /// space before it.
    /// </summary>
    public static string FormatFallbackMidServer(string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackMidServer", "{0}SSE {1}，已降级为轮询同步，{2}{3}"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            WatchTraceIdTail,
            traceSuffix);

    public static string FormatFallbackMidUnknown(string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatFallbackMidUnknown", "{0}SSE 不可用（{1}），已降级为轮询同步"),
            AccountRealtimeLead,
            reason);

    /// <summary>
    /// This default template has no closing full stop because the manual-refresh tail it inserts
    /// already ends with one. The other disconnected hints add their own.
    /// </summary>
    public static string FormatDisconnectedHintTimeout()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedHintTimeout", "实时连接已中断（{0}），自动增量同步已停止，{1}"),
            AccountRemoteFailureCopyPresenter.ReasonTimeout,
            DisconnectedHintManualRefreshTail);

    public static string FormatDisconnectedHintNetwork()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedHintNetwork", "实时连接已中断（{0}），自动增量同步已停止，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonNetwork,
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);

    public static string FormatDisconnectedHintTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedHintTooMany", "实时连接已中断（{0}），自动增量同步已停止，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);

    /// <summary>
    /// Server disconnects use the local server-reason text and the unknown recovery, and take no
    /// trace suffix, unlike the server mid line.
    /// </summary>
    public static string FormatDisconnectedHintServer()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedHintServer", "实时连接已中断（{0}），自动增量同步已停止，{1}。"),
            DisconnectedHintServerReason,
            AccountRemoteFailureCopyPresenter.RecoveryUnknown);

    public static string FormatDisconnectedHintUnknown(string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedHintUnknown", "实时连接已中断（{0}），自动增量同步已停止。"),
            reason);

    public static string FormatDisconnectedRefreshStatus(string stamp)
        => AccountStatusCopyPresenter.RecentRefreshLead + stamp + DisconnectedRefreshTail;

    public static string FormatDisconnectedMidNetwork()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedMidNetwork", "{0}{1}，已停止增量同步"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.ReasonNetwork);

    public static string FormatDisconnectedMidTooMany()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedMidTooMany", "{0}{1}，已停止增量同步"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.ReasonTooMany);

    /// <summary>
    /// Same four-slot layout as FormatFallbackMidServer, with the disconnected wording.
    /// </summary>
    public static string FormatDisconnectedMidServer(string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedMidServer", "{0}{1}，已停止增量同步，{2}{3}"),
            AccountRealtimeLead,
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            WatchTraceIdTail,
            traceSuffix);

    public static string FormatDisconnectedMidUnknown(string reason)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatDisconnectedMidUnknown", "{0}连接中断（{1}），已停止增量同步"),
            AccountRealtimeLead,
            reason);

    /// <summary>
    /// Called from BuildReconnectScheduledMidStatus, seconds is already rounded up and at least 1.
    /// For example, a 2.5-second delay reads 3.
    /// </summary>
    public static string FormatReconnectScheduledMid(int seconds)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountRealtimeFormatReconnectScheduledMid", "{0}连接中断，已计划在 {1} 秒后自动重连"),
            AccountRealtimeLead,
            seconds.ToString());
}
