using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>失败结果统一反馈（原因、恢复提示、是否需重新登录、失败类别）。</summary>
public sealed record AccountFailureFeedback(
    string Reason,
    string RecoveryHint,
    bool RequireRelogin = false,
    AccountFailureKind Kind = AccountFailureKind.Unknown)
{
}
