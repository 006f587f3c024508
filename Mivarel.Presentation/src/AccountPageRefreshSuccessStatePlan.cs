/*
 * Immutable bundle of the four texts shown after a successful account-page refresh.
 */
namespace Mivarel.Presentation;

public sealed record AccountPageRefreshSuccessStatePlan(
    string SuccessHintText,
    string SuccessMidStatusText,
    string LoadedHintText,
    string RefreshStatusText);
