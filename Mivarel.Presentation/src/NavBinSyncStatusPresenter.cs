/*
 * Supplies the sync status-bar text. Each string is looked up by key through UiMessages with a
 * Chinese fallback, and numbers and values are formatted with invariant culture. The text helper
 * turns null or blank inputs into fixed placeholders before formatting, so callers can pass sync
 * results through as they are.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class NavBinSyncStatusCopyPresenter
{
    /// <summary>
    /// Each property calls UiMessages.Get again on every access.
    /// </summary>
    public static string Syncing => UiMessages.Get("NavBinSyncStatusSyncing", "净值包同步：正在检查 latest.json...");
    public static string UpToDate => UiMessages.Get("NavBinSyncStatusUpToDate", "净值包同步：已是最新。");
    public static string UnknownReason => UiMessages.Get("NavBinSyncStatusUnknownReason", "原因未知");
    public static string SkippedNoPublishRoot => UiMessages.Get(
        "NavBinSyncStatusSkippedNoPublishRoot",
        "净值包同步：未配置 MIVAREL88_NAV_PUBLISH_ROOT，已跳过。");

    public static string FormatUpToDateWithVersion(string activeVersion)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("NavBinSyncStatusFormatUpToDateWithVersion", "净值包同步：已是最新（{0}）。"), activeVersion);

    /// <summary>
    /// The kind fills {0} and the version fills {1}, so arguments must come in that order.
    /// </summary>
    public static string FormatInstalled(string kind, string version)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("NavBinSyncStatusFormatInstalled", "净值包同步：已安装 {0} → {1}。"), kind, version);

    public static string FormatFailure(string reason)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("NavBinSyncStatusFormatFailure", "净值包同步失败：{0}"), reason);

    public static string FormatSyncingWithPercentTemplate => UiMessages.Get(
        "NavBinSyncStatusFormatSyncingWithPercent",
        "净值包同步：{0}%（点状态栏同步区可取消）");

    public static string FormatSyncingWithPercent(int percent)
        => string.Format(CultureInfo.InvariantCulture, FormatSyncingWithPercentTemplate, percent);

    public static string Canceled => UiMessages.Get("NavBinSyncStatusCanceled", "净值包同步：已取消。");
}

public static class NavBinSyncStatusTextHelper
{
    /// <summary>
    /// The overload without a percent returns the plain "checking latest.json" text.
    /// </summary>
    public static string BuildSyncingStatus() => NavBinSyncStatusCopyPresenter.Syncing;

    public static string BuildSyncingStatus(int percent)
        => NavBinSyncStatusCopyPresenter.FormatSyncingWithPercent(NavBinSyncProgressPresenter.ClampPercent(percent));

    public static string BuildCanceledStatus() => NavBinSyncStatusCopyPresenter.Canceled;

    /// <summary>
    /// A blank version gives the generic up-to-date text, and any other version is trimmed and
    /// shown.
    /// </summary>
    public static string BuildUpToDateStatus(string? activeVersion)
        => string.IsNullOrWhiteSpace(activeVersion)
            ? NavBinSyncStatusCopyPresenter.UpToDate
            : NavBinSyncStatusCopyPresenter.FormatUpToDateWithVersion(activeVersion.Trim());

    /// <summary>
    /// Blank parts get the placeholders "?" and "package". For example, (null, " delta ") shows
    /// kind "delta" and version "?".
    /// </summary>
    public static string BuildInstalledStatus(string? activeVersion, string? packageKind)
    {
        var version = string.IsNullOrWhiteSpace(activeVersion) ? "?" : activeVersion.Trim();
        var kind = string.IsNullOrWhiteSpace(packageKind) ? "package" : packageKind.Trim();
        return NavBinSyncStatusCopyPresenter.FormatInstalled(kind, version);
    }

    /// <summary>
    /// A blank reason is replaced by the localized unknown-reason text, and any other reason is
    /// trimmed.
    /// </summary>
    public static string BuildFailureStatus(string? reason)
        => NavBinSyncStatusCopyPresenter.FormatFailure(
            string.IsNullOrWhiteSpace(reason) ? NavBinSyncStatusCopyPresenter.UnknownReason : reason.Trim());

    public static string BuildSkippedNoPublishRootStatus()
        => NavBinSyncStatusCopyPresenter.SkippedNoPublishRoot;
}
