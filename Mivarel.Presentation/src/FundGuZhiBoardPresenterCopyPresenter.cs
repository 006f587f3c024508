/*
 * Status text for the estimate board: both members take keyed text from UiMessages, with the
 * Chinese text given as the second argument.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>实时估值行转换状态文案（与 Android FundGuZhiBoardPresenterCopyPresenter 对齐）。</summary>
public static class FundGuZhiBoardPresenterCopyPresenter
{
    public static string SnapshotEmpty => UiMessages.Get(
        "FundGuZhiBoardPresenterSnapshotEmpty",
        "实时估值：当前估值快照为空。");

    /// <summary>
    /// In the loaded template, {0} receives the row count and {1} the data version, formatted in
    /// invariant culture.
    /// </summary>
    public static string FormatLoaded(int rowCount, string dataVer) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("FundGuZhiBoardPresenterFormatLoaded",
                "实时估值已加载 {0} 只（dataver={1}），默认按估算涨幅排序。"),
            rowCount,
            dataVer);
}
