/*
 * Turns an account failure and the current time into one of two sets of realtime connection status
 * strings, fallback or disconnected. Both builders follow the same path: they check the feedback,
 * format the refresh time once, and then ask the shared text helper for the hint, refresh status,
 * mode and mid status strings. The builders keep no state, so callers can use either at any time.
 */
namespace Mivarel.Presentation;

public static class AccountRealtimeConnectionStatePresenter
{
    public static AccountRealtimeConnectionStatePlan BuildFallback(
        AccountFailureFeedback feedback,
        DateTime now)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // The formatted time goes into the refresh status builder, and the raw now value is passed
        // along with it.
        var refreshAtText = AccountRealtimeStatusTextHelper.BuildRefreshAtText(now);
        return new AccountRealtimeConnectionStatePlan(
            HintText: AccountRealtimeStatusTextHelper.BuildFallbackHintText(feedback),
            RefreshStatusText: AccountRealtimeStatusTextHelper.BuildFallbackRefreshStatusText(refreshAtText, now),
            ModeText: AccountRealtimeStatusTextHelper.BuildModeFallbackText(),
            MidStatusText: AccountRealtimeStatusTextHelper.BuildFallbackMidStatus(feedback));
    }

    /// <summary>
    /// Works like BuildFallback, but calls the disconnected helper methods and reports the mode as
    /// stopped instead of fallback.
    /// </summary>
    public static AccountRealtimeConnectionStatePlan BuildDisconnected(
        AccountFailureFeedback feedback,
        DateTime now)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        var refreshAtText = AccountRealtimeStatusTextHelper.BuildRefreshAtText(now);
        return new AccountRealtimeConnectionStatePlan(
            HintText: AccountRealtimeStatusTextHelper.BuildDisconnectedHintText(feedback),
            RefreshStatusText: AccountRealtimeStatusTextHelper.BuildDisconnectedRefreshStatusText(refreshAtText, now),
            ModeText: AccountRealtimeStatusTextHelper.BuildModeStoppedText(),
            MidStatusText: AccountRealtimeStatusTextHelper.BuildDisconnectedMidStatus(feedback));
    }
}

/// <summary>
/// Plan returned by both builders; a separate helper call fills each field.
/// </summary>
public sealed record AccountRealtimeConnectionStatePlan(
    string HintText,
    string RefreshStatusText,
    string ModeText,
    string MidStatusText);
