/*
 * Supplies the hint texts for the valuation board's empty snapshots, each looked up through
 * UiMessages.Get with a message key and a Chinese default text.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>估值全表提示文案。</summary>
public static class FundGuZhiBoardSnapshotCopyPresenter
{
    /// <summary>
    /// These expression-bodied properties call UiMessages.Get on every read, so no text is cached
    /// here.
    /// </summary>
    public static string LoginRequired => UiMessages.Get("FundGuZhiBoardSnapshotLoginRequired", "实时估值：请先登录后再拉取估值全表。");
    public static string FetchFailedDefault => UiMessages.Get("FundGuZhiBoardSnapshotFetchFailedDefault", "实时估值加载失败，请稍后重试。");
    public static string NoSnapshotYet => UiMessages.Get("FundGuZhiBoardSnapshotNoSnapshotYet", "实时估值：尚未获取到估值快照，请检查网络或稍后重试。");

    public static string FormatFetchFailed(string detail) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("FundGuZhiBoardSnapshotFormatFetchFailed", "实时估值加载失败：{0}"),
            detail);
}
