/*
 * Maps exceptions from remote account calls to an AccountFailureFeedback holding a reason, a
 * recovery hint, a relogin flag and a kind. The checks run in order: a cancelled task is a
 * timeout, an HttpRequestException without a status is a network failure, one with a status is
 * classified by code, and anything else falls back to the exception message. It also builds
 * trace_id suffixes, either from a raw id or by pulling the id out of an earlier reason text. The
 * class keeps no state.
 */
using Mivarel.Application.Ui;
using System.Net.Http;
using System.Threading.Tasks;

namespace Mivarel.Presentation;

public sealed class AccountRemoteFeedbackPresenter
{
    /// <summary>
    /// Matched case-insensitively in ExtractTraceId. Only the first occurrence is used.
    /// </summary>
    private const string TraceIdMarker = "trace_id=";

    /// <summary>
    /// Trims the input, so " abc " gives ", trace_id=abc", while null or whitespace gives an empty
    /// string.
    /// </summary>
    public string BuildTraceSuffix(string traceId)
    {
        var t = traceId?.Trim() ?? string.Empty;
        return string.IsNullOrWhiteSpace(t) ? string.Empty : ", trace_id=" + t;
    }

    /// <summary>从失败原因 hover 文案中提取 trace_id 并生成内联后缀（用于写错误 toast）。</summary>
    public static string BuildInlineTraceSuffixFromReason(string? reason)
    {
        // Wraps the extracted id in full-width parentheses, so "failed, trace_id=abc" gives
        // "（trace_id=abc）".
        var traceId = ExtractTraceId(reason);
        return string.IsNullOrWhiteSpace(traceId) ? string.Empty : "（trace_id=" + traceId + "）";
    }

    /// <summary>
    /// Returns only the reason part of BuildFailureFeedback, so it throws on null in the same way.
    /// </summary>
    public string BuildFailureReason(Exception exception)
    {
        return BuildFailureFeedback(exception).Reason;
    }

    public AccountFailureFeedback BuildFailureFeedback(Exception exception)
    {
        ArgumentNullException.ThrowIfNull(exception);
        // HttpClient reports its timeout as TaskCanceledException, so this branch runs before the
        // HttpRequestException check. A caller's own cancellation also lands here and is shown as
        // a timeout.
        if (exception is TaskCanceledException)
        {
            return new AccountFailureFeedback(
                AccountRemoteFailureCopyPresenter.ReasonTimeout,
                AccountRemoteFailureCopyPresenter.RecoveryTimeout,
                RequireRelogin: false,
                AccountFailureKind.Timeout);
        }

        if (exception is HttpRequestException httpEx)
        {
            // No status code means no HTTP response status was attached, so the failure is treated
            // as a network problem rather than a server reply.
            if (!httpEx.StatusCode.HasValue)
            {
                return new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonNetwork,
                    AccountRemoteFailureCopyPresenter.RecoveryNetwork,
                    RequireRelogin: false,
                    AccountFailureKind.Network);
            }

            var code = (int)httpEx.StatusCode.Value;
            // The specific codes are matched before the range arm. Every code below 500 that is
            // not 401, 408 or 429, such as 404 or 302, falls to the client-error arm and yields
            // "远端请求失败(404)".
            return code switch
            {
                408 => new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonTimeout408,
                    AccountRemoteFailureCopyPresenter.RecoveryTimeout,
                    RequireRelogin: false,
                    AccountFailureKind.Timeout),
                401 => new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonUnauthorized,
                    AccountRemoteFailureCopyPresenter.RecoveryUnauthorized,
                    RequireRelogin: true,
                    AccountFailureKind.Unauthorized),
                429 => new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonTooMany,
                    AccountRemoteFailureCopyPresenter.RecoveryTooMany,
                    RequireRelogin: false,
                    AccountFailureKind.TooManyRequests),
                >= 500 => new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonServer(code),
                    AccountRemoteFailureCopyPresenter.RecoveryServer,
                    RequireRelogin: false,
                    AccountFailureKind.ServerError),
                _ => new AccountFailureFeedback(
                    AccountRemoteFailureCopyPresenter.ReasonClient(code),
                    AccountRemoteFailureCopyPresenter.RecoveryClient,
                    RequireRelogin: false,
                    AccountFailureKind.ClientError)
            };
        }

        // Any other exception type shows its trimmed message, or the generic reason when the
        // message is blank.
        var reason = string.IsNullOrWhiteSpace(exception.Message)
            ? AccountRemoteFailureCopyPresenter.ReasonUnknown
            : exception.Message.Trim();
        return new AccountFailureFeedback(
            reason,
            AccountRemoteFailureCopyPresenter.RecoveryUnknown,
            RequireRelogin: false,
            AccountFailureKind.Unknown);
    }

    /// <summary>
    /// Example: for "失败 trace_id= abc123) 请重试", leading spaces after the marker are skipped and
    /// reading stops at ')', giving "abc123". A missing marker, or nothing after it, gives an empty
    /// string.
    /// </summary>
    private static string ExtractTraceId(string? reason)
    {
        var text = reason?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(text)) return string.Empty;
        var markerIndex = text.IndexOf(TraceIdMarker, StringComparison.OrdinalIgnoreCase);
        if (markerIndex < 0) return string.Empty;
        var start = markerIndex + TraceIdMarker.Length;
        while (start < text.Length && char.IsWhiteSpace(text[start])) start++;
        if (start >= text.Length) return string.Empty;
        var end = start;
        while (end < text.Length)
        {
            var ch = text[end];
            // Stops at whitespace or at the listed punctuation, in both ASCII and full-width
            // forms, so a trailing comma or bracket is not taken into the id.
            if (char.IsWhiteSpace(ch) || ch == ',' || ch == '，' || ch == ';' || ch == '.' || ch == '。' || ch == ')' || ch == ']' || ch == '}')
                break;
            end++;
        }
        // Quotes are stripped after slicing, so trace_id="abc" gives abc. Only the outer quote
        // characters are removed.
        return text[start..end].Trim().Trim('"', '\'');
    }
}
