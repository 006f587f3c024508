/*
 * Immutable bundle of the four texts shown after a failed account-page refresh.
 */
namespace Mivarel.Presentation;

public sealed record AccountPageRefreshFailureStatePlan(
    string ReloginHintText,
    string FailureHintText,
    string FailureMidStatusText,
    string RefreshStatusText);
