/*
 * Holds the note and row labels of the original-share dialog. Each property calls UiMessages.Get
 * with its own key and a Chinese default on every read. AccountOriginalSharePresenter reads these
 * for its row labels and Note.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 「查看原始份额」对话框固定中文文案。
/// 生产路由包含读 JSON 词条，位于 Application（<c>AccountOriginalShareLegacyRouteCopy.*</c>）。
/// </summary>
public static class AccountOriginalShareCopyPresenter
{
    public static string Note => UiMessages.Get("AccountOriginalShareNote", "账本成交记录未被改写；展示份额是按每日万份收益推算的估算值，与基金公司实际结转可能略有差异。");

    public static string LabelFund => UiMessages.Get("AccountOriginalShareLabelFund", "基金");

    public static string LabelDisplayShare => UiMessages.Get("AccountOriginalShareLabelDisplayShare", "展示份额（含自动结转）");

    public static string LabelAutoCarryDelta => UiMessages.Get("AccountOriginalShareLabelAutoCarryDelta", "自动结转增量（推算）");

    public static string LabelLedgerShare => UiMessages.Get("AccountOriginalShareLabelLedgerShare", "账本份额（原始登记）");

    public static string LabelCarriedThrough => UiMessages.Get("AccountOriginalShareLabelCarriedThrough", "推算截至");
}
