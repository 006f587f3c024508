/*
 * Five phases numbered 0 to 4, with NoAccount as the default.
 */
namespace Mivarel.Presentation;

/// <summary>账户面板占位阶段。</summary>
public enum AccountPanelPhase
{
    NoAccount,
    Loading,
    Empty,
    Failed,
    Ready
}
