/*
 * Builds the status strings shown after a realtime delta event arrives. The mode text always comes
 * from the SSE mode builder, whatever the event type.
 */
namespace Mivarel.Presentation;

public static class AccountRealtimeDeltaStatePresenter
{
    /// <summary>
    /// A null eventType is not rejected here; it goes unchanged to three of the four helper calls.
    /// </summary>
    public static AccountRealtimeDeltaStatePlan Build(
        string? eventType,
        DateTime now)
    {
        return new AccountRealtimeDeltaStatePlan(
            HintText: AccountRealtimeStatusTextHelper.BuildDeltaHintText(eventType),
            RefreshStatusText: AccountRealtimeStatusTextHelper.BuildDeltaRefreshStatusText(eventType, now),
            ModeText: AccountRealtimeStatusTextHelper.BuildModeSseText(),
            MidStatusText: AccountRealtimeStatusTextHelper.BuildDeltaMidStatus(eventType));
    }
}

public sealed record AccountRealtimeDeltaStatePlan(
    string HintText,
    string RefreshStatusText,
    string ModeText,
    string MidStatusText);
