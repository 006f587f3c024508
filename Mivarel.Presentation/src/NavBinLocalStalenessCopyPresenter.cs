/*
 * Supplies the user-visible warnings about stale or unsynced local NAV data. Each text is looked
 * up by key through UiMessages, with the built-in Chinese text as the fallback.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// NAVBIN 本地净值日历滞后时的用户可见文案（CN）。
/// </summary>
public static class NavBinLocalStalenessCopyPresenter
{
    public static string SkippedSyncWarning =>
        UiMessages.Get(
            "NavBinLocalStalenessSkippedSyncWarning",
            "净值包未同步：无可用同步源（CDN 未拉取且 exe 旁无 publish/latest.json，或已关闭同步）。");

    /// <summary>
    /// The looked-up format receives the caller's date text at {0}, formatted with invariant
    /// culture.
    /// </summary>
    public static string FormatStaleWarning(string maxDateYmd) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get(
                "NavBinLocalStalenessFormatStaleWarning",
                "本地净值数据可能已过期（最新 {0}），请检查网络或等待 CDN 同步；开发机可导入含 latest.json 的 publish 目录。"),
            maxDateYmd);
}
