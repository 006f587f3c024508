/*
 * Unknown is 0, so an unset state reads as still observing.
 */
namespace Mivarel.Presentation;

/// <summary>主线（成长风向）评估状态；Unknown 为观察中。</summary>
public enum ThemeLeadState
{
    Unknown,
    LeadFirstHold,
    BothHold,
    LeadLags,
    LeadPressured,
    Diverged
}
