/*
 * Supplies the mid-zone status texts and prefixes for the home snapshot preview. Each property is
 * resolved on every read through UiMessages.Get by key, with a default text passed beside it.
 * HomeSnapshotPreviewPresenter compares some of these values by equality, so a property's text has
 * to stay the same between reads for those checks to match.
 */
using Mivarel.Application.Ui;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Provides home-preview copy fragments loaded from UiMessages.
/// </summary>
public static class HomeSnapshotPreviewCopyPresenter
{
    public static string ReadyMidStatus
        => UiMessages.Get("HomeSnapshotPreviewReadyMidStatus", "跑马灯：就绪");
    public static string StartupFailureMidStatus
        => UiMessages.Get("HomeSnapshotPreviewStartupFailureMidStatus", "启动加载失败，请稍后重试");
    /// <summary>
    /// NormalizeMidStatusDetail strips this exact prefix, using an ordinal comparison, from the
    /// start of a detail string.
    /// </summary>
    public static string MarqueePrefix
        => UiMessages.Get("HomeSnapshotPreviewMarqueePrefix", "跑马灯：");
    public static string LoginFallbackRefreshOk
        => UiMessages.Get("HomeSnapshotPreviewLoginFallbackRefreshOk", "跑马灯：登录未成功，已回退匿名访问；快照已刷新");
    public static string LoginFallbackRefreshFail
        => UiMessages.Get("HomeSnapshotPreviewLoginFallbackRefreshFail", "跑马灯：登录未成功，已回退匿名访问；快照刷新失败，已回退本地快照");
    public static string SnapshotRefreshOk
        => UiMessages.Get("HomeSnapshotPreviewSnapshotRefreshOk", "跑马灯：快照已刷新");
    public static string SnapshotRefreshFail
        => UiMessages.Get("HomeSnapshotPreviewSnapshotRefreshFail", "跑马灯：快照刷新失败，已回退本地快照");

    public static string PreviewApplyFailTitle
        => UiMessages.Get("HomeSnapshotPreviewPreviewApplyFailTitle", "预览失败");

    public static string FundDetailRefreshPrefix
        => UiMessages.Get("HomeSnapshotPreviewFundDetailRefreshPrefix", "快照已刷新：");

    /// <summary>
    /// The version fills slot 0 and the section count slot 1, both formatted with InvariantCulture.
    /// </summary>
    public static string FormatLocalSnapshotSummary(string snapshotVersion, int sectionCount)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HomeSnapshotPreviewFormatLocalSnapshotSummary", "跑马灯：本地快照 v{0}（{1}段）"),
            snapshotVersion,
            sectionCount);

}
