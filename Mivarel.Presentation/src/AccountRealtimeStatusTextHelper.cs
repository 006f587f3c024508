/*
 * Maps realtime-link situations to display text by picking and feeding the matching
 * AccountRealtimeCopyPresenter member. The failure-driven builders switch on
 * AccountFailureFeedback.Kind over Timeout, Network, TooManyRequests and ServerError. Any other
 * kind gets an "unknown" text built from Reason, plus RecoveryHint for calibration failures.
 * Inputs are normalized before formatting: event types and refresh stamps are trimmed, defaulting
 * to UNKNOWN and the formatted current time; null trace suffixes and reasons become empty; a blank
 * snapshot version becomes "-". Nothing is kept between calls.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// Wpf 账户实时链路文案 helper（静态通用组件）：
/// 把实时模式/增量消费/失败分类降级重连相关状态文案，按反馈对象对应组合。
/// </summary>
public static class AccountRealtimeStatusTextHelper
{
    /// <summary>
    /// 账户实时链路状态文案：
    /// 收口实时模式上下文的默认文本与状态输出。
    /// </summary>
    public static string BuildInitialModeText()
    {
        // Initial and stopped modes return the same label.
        return BuildModeStoppedText();
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 收口 SSE 模式文本输出。
    /// </summary>
    public static string BuildModeSseText()
    {
        return AccountRealtimeCopyPresenter.ModeSse;
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 收口降级模式文本输出。
    /// </summary>
    public static string BuildModeFallbackText()
    {
        return AccountRealtimeCopyPresenter.ModeFallback;
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 收口重连模式文本输出。
    /// </summary>
    public static string BuildModeReconnectingText()
    {
        return AccountRealtimeCopyPresenter.ModeReconnecting;
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 收口停止模式文本输出。
    /// </summary>
    public static string BuildModeStoppedText()
    {
        return AccountRealtimeCopyPresenter.ModeStopped;
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出页签提示文本。
    /// </summary>
    public static string BuildFailureHintText(AccountFailureFeedback feedback)
    {
        // A null feedback throws ArgumentNullException before Kind is read. The failure, fallback
        // and disconnected builders check the same way.
        ArgumentNullException.ThrowIfNull(feedback);
        // Server errors put the raw Reason into the hint, while BuildFailureMidStatus turns Reason
        // into a trace suffix first. Unknown kinds also show RecoveryHint.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.FormatFailureHintTimeout(),
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatFailureHintNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatFailureHintTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatFailureHintServer(feedback.Reason),
            _ => AccountRealtimeCopyPresenter.FormatFailureHintUnknown(feedback.Reason, feedback.RecoveryHint),
        };
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出页内状态文本。
    /// </summary>
    public static string BuildFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        // For ServerError, Reason goes through BuildFailureTraceSuffix, so the mid line shows a
        // trace suffix rather than the reason text.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.FormatFailureMidTimeout(),
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatFailureMidNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatFailureMidTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatFailureMidServer(BuildFailureTraceSuffix(feedback)),
            _ => AccountRealtimeCopyPresenter.FormatFailureMidUnknown(feedback.Reason, feedback.RecoveryHint),
        };
    }

    /// <summary>
    /// 账户实时链路状态文案：
    /// 收口增量消息提示文本（统一为 UNKNOWN 兜底）。
    /// </summary>
    public static string BuildDeltaHintText(string eventType)
    {
        // eventType is normalized so null or blank shows as UNKNOWN and padding is trimmed, e.g. "
        // fill " becomes "fill". The refresh-status and mid delta builders do the same.
        return AccountRealtimeCopyPresenter.FormatDeltaHint(NormalizeEventType(eventType));
    }

    /// <summary>
    /// 账户页签最近刷新状态文案：
    /// 保持增量通道输出。
    /// </summary>
    public static string BuildDeltaRefreshStatusText(string eventType, DateTime now)
    {
        // The stamp here is always the formatted now. Unlike the fallback and disconnected
        // builders, it takes no caller-supplied refreshAt.
        return AccountRealtimeCopyPresenter.FormatDeltaRefreshStatus(
            BuildRefreshAtText(now),
            NormalizeEventType(eventType));
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 输出“已收到增量并等待快照校准”状态。
    /// </summary>
    public static string BuildDeltaMidStatus(string eventType)
    {
        return AccountRealtimeCopyPresenter.FormatDeltaMid(NormalizeEventType(eventType));
    }

    /// <summary>
    /// 账户页签最近刷新状态文案：
    /// 统一输出“实时快照校准”文本。
    /// </summary>
    public static string BuildCalibratedRefreshStatusText(DateTime now, string traceSuffix)
    {
        // Null becomes empty and surrounding whitespace is removed before the suffix is placed
        // after the success wording.
        var normalizedTraceSuffix = traceSuffix?.Trim() ?? string.Empty;
        return AccountRealtimeCopyPresenter.FormatCalibratedRefreshStatus(
            BuildRefreshAtText(now),
            normalizedTraceSuffix);
    }

    /// <summary>
    /// 账户资产页签提示文案：
    /// 统一输出“快照校准后视图已完成对齐”文本。
    /// </summary>
    public static string BuildCalibratedAssetsHintText()
    {
        return AccountRealtimeCopyPresenter.CalibratedAssetsHint;
    }

    /// <summary>
    /// 账户报表页签提示文案：
    /// 统一输出“快照校准后报表已完成对齐”文本。
    /// </summary>
    public static string BuildCalibratedReportHintText()
    {
        return AccountRealtimeCopyPresenter.CalibratedReportHint;
    }

    /// <summary>
    /// 账户页签最近刷新状态文案：
    /// 统一输出“快照校准失败”状态文本。
    /// </summary>
    public static string BuildCalibrationFailureRefreshStatusText(DateTime now, string reason)
    {
        // A null reason becomes empty, leaving nothing after the colon in the failure note.
        // BuildFailure feeds feedback.Reason here.
        var normalizedReason = reason?.Trim() ?? string.Empty;
        return AccountRealtimeCopyPresenter.FormatCalibrationFailureRefreshStatus(
            BuildRefreshAtText(now),
            normalizedReason);
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 统一输出“快照校准成功”过程文本。
    /// </summary>
    public static string BuildCalibratedMidStatus(string snapshotVersion, string traceSuffix)
    {
        // A null or whitespace version shows as "-", and others are trimmed, e.g. "  v7 " becomes
        // "v7".
        var normalizedVersion = string.IsNullOrWhiteSpace(snapshotVersion) ? "-" : snapshotVersion.Trim();
        var normalizedTraceSuffix = traceSuffix?.Trim() ?? string.Empty;
        return AccountRealtimeCopyPresenter.FormatCalibratedMid(normalizedVersion, normalizedTraceSuffix);
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出降级提示文本。
    /// </summary>
    public static string BuildFallbackHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        // Timeout uses the fixed channel-timeout text. Unknown kinds use Reason alone, with no
        // recovery hint.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.FallbackChannelTimeoutHint,
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatFallbackHintNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatFallbackHintTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatFallbackHintServer(),
            _ => AccountRealtimeCopyPresenter.FormatFallbackHintUnknown(feedback.Reason),
        };
    }

    /// <summary>
    /// 账户页签刷新时间文案：
    /// 统一输出“刷新时间”字符串，供页签/刷新状态链路复用。
    /// </summary>
    public static string BuildRefreshAtText(DateTime now)
    {
        // Four-digit year, month and day joined by hyphens, then 24-hour time to the second. The
        // value is formatted as given, with no time-zone conversion.
        return now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 账户页签最近刷新状态文案：
    /// 当实时链路降级到轮询校准时输出降级说明。
    /// </summary>
    public static string BuildFallbackRefreshStatusText(string? refreshAt, DateTime now)
    {
        // A non-blank refreshAt is used trimmed. Null, empty or whitespace falls back to now.
        var normalizedRefreshAt = NormalizeRefreshAt(refreshAt, now);
        return AccountRealtimeCopyPresenter.FormatFallbackRefreshStatus(normalizedRefreshAt);
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出降级中文案。
    /// </summary>
    public static string BuildFallbackMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.FallbackMidTimeout,
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatFallbackMidNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatFallbackMidTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatFallbackMidServer(BuildFailureTraceSuffix(feedback)),
            _ => AccountRealtimeCopyPresenter.FormatFallbackMidUnknown(feedback.Reason),
        };
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出断连提示文本。
    /// </summary>
    public static string BuildDisconnectedHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.FormatDisconnectedHintTimeout(),
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatDisconnectedHintNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatDisconnectedHintTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatDisconnectedHintServer(),
            _ => AccountRealtimeCopyPresenter.FormatDisconnectedHintUnknown(feedback.Reason),
        };
    }

    /// <summary>
    /// 账户页签最近刷新状态文案：
    /// 当实时链路完全断开时输出停止状态说明。
    /// </summary>
    public static string BuildDisconnectedRefreshStatusText(string? refreshAt, DateTime now)
    {
        // Same stamp rule as BuildFallbackRefreshStatusText.
        var normalizedRefreshAt = NormalizeRefreshAt(refreshAt, now);
        return AccountRealtimeCopyPresenter.FormatDisconnectedRefreshStatus(normalizedRefreshAt);
    }

    /// <summary>
    /// 账户页签实时链路状态文案：
    /// 按增量失败反馈分类输出断连中文案。
    /// </summary>
    public static string BuildDisconnectedMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        // Mirrors BuildFallbackMidStatus: a fixed timeout text, a trace suffix for server errors,
        // and Reason for unknown kinds.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountRealtimeCopyPresenter.DisconnectedMidTimeout,
            AccountFailureKind.Network => AccountRealtimeCopyPresenter.FormatDisconnectedMidNetwork(),
            AccountFailureKind.TooManyRequests => AccountRealtimeCopyPresenter.FormatDisconnectedMidTooMany(),
            AccountFailureKind.ServerError => AccountRealtimeCopyPresenter.FormatDisconnectedMidServer(BuildFailureTraceSuffix(feedback)),
            _ => AccountRealtimeCopyPresenter.FormatDisconnectedMidUnknown(feedback.Reason),
        };
    }

    /// <summary>
    /// 账户实时链路状态文案：
    /// 输出“计划自动重连”中文案。
    /// </summary>
    public static string BuildReconnectScheduledMidStatus(TimeSpan waitDelay)
    {
        // Rounds up to whole seconds, then raises anything below 1 to 1. For example, 2.1 s gives
        // 3, 0.4 s gives 1, and zero or negative delays also give 1.
        var safeSeconds = (int)Math.Ceiling(waitDelay.TotalSeconds);
        if (safeSeconds < 1)
        {
            safeSeconds = 1;
        }

        return AccountRealtimeCopyPresenter.FormatReconnectScheduledMid(safeSeconds);
    }

    /// <summary>
    /// 账户实时链路状态文案：
    /// 输出“正在自动重连”中文案。
    /// </summary>
    public static string BuildReconnectingMidStatus()
    {
        return AccountRealtimeCopyPresenter.ReconnectingMid;
    }

    /// <summary>
    /// Used by the ServerError arms of the failure, fallback and disconnected mid builders. The
    /// suffix is derived from feedback.Reason only.
    /// </summary>
    private static string BuildFailureTraceSuffix(AccountFailureFeedback feedback)
    {
        return AccountRemoteFeedbackPresenter.BuildInlineTraceSuffixFromReason(feedback.Reason);
    }

    private static string NormalizeRefreshAt(string? refreshAt, DateTime now)
    {
        // Whitespace-only input counts as missing, so it never reaches the template as a blank
        // stamp.
        if (!string.IsNullOrWhiteSpace(refreshAt))
        {
            return refreshAt.Trim();
        }

        return BuildRefreshAtText(now);
    }

    private static string NormalizeEventType(string? eventType)
    {
        if (!string.IsNullOrWhiteSpace(eventType))
        {
            return eventType.Trim();
        }

        // The literal returned for null, empty or whitespace event types.
        return "UNKNOWN";
    }
}
