/*
 * Record that holds five display strings: assets and report hints, their refresh statuses, and a
 * mid status.
 */
namespace Mivarel.Presentation;

public sealed record AccountRealtimeCalibrationStatePlan(
    string AccountAssetsHintText,
    string AccountReportHintText,
    string AccountAssetsRefreshStatusText,
    string AccountReportRefreshStatusText,
    string MidStatusText);
