/*
 * Holds reason and recovery texts for failed remote account calls. AccountRemoteFeedbackPresenter
 * pairs them by failure kind: each reason has a matching recovery hint, and both timeout reasons
 * share RecoveryTimeout. Most texts come from UiMessages.Get with a Chinese fallback.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>账户单对象远端失败文案中心。</summary>
public static class AccountRemoteFailureCopyPresenter
{
    public static string ReasonTimeout => UiMessages.Get("AcctRemoteFailReasonTimeout", "请求超时");
    /// <summary>
    /// Used for HTTP 408, while ReasonTimeout covers a cancelled task where no status code exists.
    /// </summary>
    public static string ReasonTimeout408 => UiMessages.Get("AcctRemoteFailReasonTimeout408", "请求超时(408)");
    public static string ReasonNetwork => UiMessages.Get("AcctRemoteFailReasonNetwork", "网络连接失败");
    public static string ReasonUnauthorized => UiMessages.Get("AcctRemoteFailReasonUnauthorized", "登录态已失效(401)");
    public static string ReasonTooMany => UiMessages.Get("AcctRemoteFailReasonTooMany", "请求过于频繁(429)");
    public static string ReasonUnknown => UiMessages.Get("AcctRemoteFailReasonUnknown", "远端同步失败");
    /// <summary>
    /// Unlike the other members, these two do not go through UiMessages. They always return Chinese
    /// text with the code embedded, so 503 gives "服务端异常(503)".
    /// </summary>
    public static string ReasonServer(int statusCode) => $"服务端异常({statusCode})";
    public static string ReasonClient(int statusCode) => $"远端请求失败({statusCode})";

    /// <summary>
    /// Shared by the task-cancellation case and the HTTP 408 case.
    /// </summary>
    public static string RecoveryTimeout => UiMessages.Get("AcctRemoteFailRecoveryTimeout", "请求超时，请检查网络后重试");
    public static string RecoveryNetwork => UiMessages.Get("AcctRemoteFailRecoveryNetwork", "请检查网络或服务地址后重试");
    public static string RecoveryUnauthorized => UiMessages.Get("AcctRemoteFailRecoveryUnauthorized", "请重新登录后重试");
    public static string RecoveryTooMany => UiMessages.Get("AcctRemoteFailRecoveryTooMany", "请等待 3-5 秒后重试");
    public static string RecoveryServer => UiMessages.Get("AcctRemoteFailRecoveryServer", "服务暂不可用，请稍后重试并关注 trace_id");
    public static string RecoveryClient => UiMessages.Get("AcctRemoteFailRecoveryClient", "请核对请求参数后重试");
    public static string RecoveryUnknown => UiMessages.Get("AcctRemoteFailRecoveryUnknown", "请稍后重试并关注 trace_id");

    public static string TailCheckNetwork => UiMessages.Get("AcctRemoteFailTailCheckNetwork", "请检查网络后重试");
    public static string TailServerUnavailable => UiMessages.Get("AcctRemoteFailTailServerUnavailable", "服务暂不可用");
}
