/*
 * Turns a relogin shell outcome into a plan of two flags. Completed is the only outcome that
 * applies the login. Every outcome, Completed or not, restores the main window.
 */
namespace Mivarel.Presentation;

/// <summary>重登录编排计划（壳层只执行，不重判业务规则）。</summary>
public sealed record ReloginFlowPlan(bool ShouldApplyLogin, bool ShouldRestoreMainWindow);

/// <summary>
/// 重登录分支判定。
/// 业务规则：
/// - Canceled：取消本次编排，主窗保持可见；
/// - Completed：应用登录后再恢复主窗；
/// - 二次 401：同样恢复主窗，避免占位窗口滞留。
/// </summary>
public static class ReloginFlowPresenter
{
    public static ReloginFlowPlan Build(ReloginShellOutcomeKind outcome)
        => outcome switch
        {
            ReloginShellOutcomeKind.Completed => new ReloginFlowPlan(ShouldApplyLogin: true, ShouldRestoreMainWindow: true),
            _ => new ReloginFlowPlan(ShouldApplyLogin: false, ShouldRestoreMainWindow: true)
        };
}
