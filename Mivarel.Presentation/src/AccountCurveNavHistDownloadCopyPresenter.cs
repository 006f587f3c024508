/*
 * Supplies the progress and result texts shown while account-curve fund history is filled in, each
 * fetched from UiMessages by key together with a Chinese default on every read. The format methods
 * insert numbers and messages with the invariant culture, so the text does not depend on the
 * system locale.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class AccountCurveNavHistDownloadCopyPresenter
{
    public static string Title => UiMessages.Get("AccountCurveNavHistDownloadTitle", "补全账户曲线历史");

    public static string CheckingLocal => UiMessages.Get("AccountCurveNavHistDownloadCheckingLocal", "正在检查本地历史…");

    public static string Preparing => UiMessages.Get("AccountCurveNavHistDownloadPreparing", "准备中…");

    public static string AllDoneRedraw => UiMessages.Get("AccountCurveNavHistDownloadAllDoneRedraw", "已全部补全，正在重绘曲线…");

    public static string CancelledRedraw => UiMessages.Get("AccountCurveNavHistDownloadCancelledRedraw", "已取消，按已有数据重绘曲线。");

    public static string LocalComplete => UiMessages.Get("AccountCurveNavHistDownloadLocalComplete", "本地历史已完整，无需补全。");

    /// <summary>
    /// Only the total is filled in, because the completed count is written as 0 in the template; a
    /// total of 5 shows 0/5 until FormatProgress reports later counts.
    /// </summary>
    public static string FormatStartProgress(int total) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("AccountCurveNavHistDownloadFormatStartProgress", "正在补全 0/{0} 只基金的历史（回到第一笔成交日）…"), total);

    public static string FormatError(string message) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("AccountCurveNavHistDownloadFormatError", "补全出错：{0}（将按已有数据重绘）"), message);

    public static string FormatProgress(int completed, int total) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("AccountCurveNavHistDownloadFormatProgress", "正在补全 {0}/{1} 只基金"), completed, total);
}
