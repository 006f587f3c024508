namespace Mivarel.Presentation;

/// <summary>
/// 市场主线判断的状态。
/// </summary>
public enum ThemeLeadState
{
    Unknown,
    LeadPressured,
    BothHold,
    LeadLags,
    Diverged,
    LeadFirstHold
}
