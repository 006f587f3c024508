/*
 * Turns a realtime calibration outcome into one AccountRealtimeCalibrationStatePlan holding five
 * texts: assets hint, report hint, assets refresh status, report refresh status and mid status.
 * BuildSuccess and BuildFailure share no state. Each builds every text through
 * AccountRealtimeStatusTextHelper, or through AccountPageFailureTextHelper for the relogin hints,
 * and passes the results positionally in that order. The failure path reuses one refresh-status
 * string for both tabs, and only its relogin branch leaves the mid status null.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 账户实时校准状态显示计划中间层（Wpf）：
/// 对 AccountWorkbenchPage 的实时校准成功/校准失败状态分支做 consumer-driven 抽离。
/// </summary>
public static class AccountRealtimeCalibrationStatePresenter
{
    public static AccountRealtimeCalibrationStatePlan BuildSuccess(
        string snapshotVersion,
        string assetsTraceSuffix,
        string reportTraceSuffix,
        DateTime now)
    {
        var calibratedAssetsHint = AccountRealtimeStatusTextHelper.BuildCalibratedAssetsHintText();
        var calibratedReportHint = AccountRealtimeStatusTextHelper.BuildCalibratedReportHintText();
        var assetsRefreshStatus = AccountRealtimeStatusTextHelper.BuildCalibratedRefreshStatusText(now, assetsTraceSuffix);
        var reportRefreshStatus = AccountRealtimeStatusTextHelper.BuildCalibratedRefreshStatusText(now, reportTraceSuffix);
        // The mid status carries only the assets trace suffix, and reportTraceSuffix appears only
        // in the report refresh status. A null or blank snapshotVersion is shown as "-".
        var realtimeMidStatus = AccountRealtimeStatusTextHelper.BuildCalibratedMidStatus(snapshotVersion, assetsTraceSuffix);

        return new AccountRealtimeCalibrationStatePlan(
            calibratedAssetsHint,
            calibratedReportHint,
            assetsRefreshStatus,
            reportRefreshStatus,
            realtimeMidStatus);
    }

    public static AccountRealtimeCalibrationStatePlan BuildFailure(
        AccountFailureFeedback feedback,
        bool isReloginRequired,
        DateTime now)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Built before the branch so both failure paths show the same stamp and reason. The
        // relogin case still puts feedback.Reason into this line, even though its hints ignore it.
        var sharedRefreshStatusStampText = AccountRealtimeStatusTextHelper.BuildCalibrationFailureRefreshStatusText(now, feedback.Reason);
        // On relogin, the tab hints come from the relogin texts and the null mid status is left
        // for the caller to handle.
        if (isReloginRequired)
        {
            return new AccountRealtimeCalibrationStatePlan(
                AccountPageFailureTextHelper.BuildAssetsReloginHintText(),
                AccountPageFailureTextHelper.BuildReportReloginHintText(),
                sharedRefreshStatusStampText,
                sharedRefreshStatusStampText,
                null);
        }

        // Outside relogin, one hint chosen by feedback.Kind is given to both the assets and the
        // report tab.
        var failureHintText = AccountRealtimeStatusTextHelper.BuildFailureHintText(feedback);
        var failureMidStatusText = AccountRealtimeStatusTextHelper.BuildFailureMidStatus(feedback);

        return new AccountRealtimeCalibrationStatePlan(
            failureHintText,
            failureHintText,
            sharedRefreshStatusStampText,
            sharedRefreshStatusStampText,
            failureMidStatusText);
    }
}
