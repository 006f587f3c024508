using System;
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Views-layer copy for the holdings toolbar transfer / copy / delete / edit feedback.
/// </summary>
public static class MainWindowAccountDealsCopyPresenter
{
    /// <summary>Default account name.</summary>
    public static string DefaultAccountName => UiMessages.Get("AccountDealsDefaultAccountName", "默认账户");
    /// <summary>Generic log label.</summary>
    public static string Save => UiMessages.Get("AccountDealsSave", "保存");
    /// <summary>Generic log label.</summary>
    public static string Confirm => UiMessages.Get("AccountDealsConfirm", "确定");
    /// <summary>Generic log label.</summary>
    public static string Edit => UiMessages.Get("AccountDealsEdit", "编辑");
    /// <summary>Generic log label.</summary>
    public static string More => UiMessages.Get("AccountDealsMore", "更多");
    /// <summary>Generic log label.</summary>
    public static string Delete => UiMessages.Get("AccountDealsDelete", "删除");

    /// <summary>Dialog title / button (transfer).</summary>
    public static string Transfer => UiMessages.Get("AccountDealsTransfer", "转移");
    /// <summary>Dialog title / button (copy).</summary>
    public static string Copy => UiMessages.Get("AccountDealsCopy", "复制");
    /// <summary>Validation failure placeholder.</summary>
    public static string ValidationFailed => UiMessages.Get("AccountDealsValidationFailed", "校验未通过");

    /// <summary>Money share update label.</summary>
    public static string UpdateMoneyShareAlias => UiMessages.Get("AccountDealsUpdateMoneyShareAlias", "更新货币份额");
    /// <summary>Redeem confirm label.</summary>
    public static string ConfirmRedeem => UiMessages.Get("AccountDealsConfirmRedeem", "确认赎回");
    /// <summary>Subscribe confirm label.</summary>
    public static string ConfirmSubscribe => UiMessages.Get("AccountDealsConfirmSubscribe", "确认认购");
    /// <summary>Purchase confirm label.</summary>
    public static string ConfirmPurchase => UiMessages.Get("AccountDealsConfirmPurchase", "确认申购");

    /// <summary>Selection guard.</summary>
    public static string NeedHoldingsRowForTrade => UiMessages.Get(
        "AccountDealsNeedHoldingsRowForTrade",
        "查看基金交易：请先选中持仓行。");

    /// <summary>Selection guard.</summary>
    public static string NeedHoldingsRowForCurve => UiMessages.Get(
        "AccountDealsNeedHoldingsRowForCurve",
        "查看收益曲线：请先选中持仓行。");

    /// <summary>Selection guard.</summary>
    public static string NeedHoldingsRowForFundView => UiMessages.Get(
        "AccountDealsNeedHoldingsRowForFundView",
        "转到个基视图：请先选中持仓行。");

    /// <summary>Diagnostics.</summary>
    public static string UnknownRelatedAction => UiMessages.Get(
        "AccountDealsUnknownRelatedAction",
        "相关操作：未知动作。");

    /// <summary>No auto carry on this row.</summary>
    public static string OriginalShareNoAutoCarry => UiMessages.Get(
        "AccountDealsOriginalShareNoAutoCarry",
        "查看原始份额：该行不含自动结转，无原始份额可对照。");

    /// <summary>Window not ready.</summary>
    public static string OriginalShareUiNotReady => UiMessages.Get(
        "AccountDealsOriginalShareUiNotReady",
        "查看原始份额：界面尚未就绪。");

    /// <summary>Selection guard.</summary>
    public static string AddFavoriteNeedRow => UiMessages.Get(
        "AccountDealsAddFavoriteNeedRow",
        "加入默认自选：请先选中持仓行。");

    /// <summary>Selection guard.</summary>
    public static string RemoveFavoriteNeedRow => UiMessages.Get(
        "AccountDealsRemoveFavoriteNeedRow",
        "移除默认自选：请先选中持仓行。");

    /// <summary>Empty visible holdings export guard.</summary>
    public static string ExportNoHoldings => UiMessages.Get(
        "AccountDealsExportNoHoldings",
        "导出数据：当前无持仓可导出，请先加载持仓。");

    /// <summary>Window not ready.</summary>
    public static string ExportUiNotReady => UiMessages.Get(
        "AccountDealsExportUiNotReady",
        "导出数据：界面尚未就绪。");

    /// <summary>User cancelled save picker.</summary>
    public static string ExportCancelled => UiMessages.Get(
        "AccountDealsExportCancelled",
        "导出数据：已取消。");

    /// <summary>Edit guard.</summary>
    public static string EditNeedLogin => UiMessages.Get(
        "AccountDealsEditNeedLogin",
        "修改记录：请先登录。");

    /// <summary>Edit UI.</summary>
    public static string EditUiNotReady => UiMessages.Get(
        "AccountDealsEditUiNotReady",
        "修改记录：界面尚未就绪。");

    /// <summary>Parse DealID.</summary>
    public static string EditBadDealId => UiMessages.Get(
        "AccountDealsEditBadDealId",
        "修改记录：无法解析成交 ID。");

    /// <summary>Delete guard.</summary>
    public static string DeleteNeedLogin => UiMessages.Get(
        "AccountDealsDeleteNeedLogin",
        "删除该条记录：请先登录。");

    /// <summary>Delete UI.</summary>
    public static string DeleteUiNotReady => UiMessages.Get(
        "AccountDealsDeleteUiNotReady",
        "删除该条记录：界面尚未就绪。");

    /// <summary>Delete DealID.</summary>
    public static string DeleteBadDealId => UiMessages.Get(
        "AccountDealsDeleteBadDealId",
        "删除该条记录：无法解析成交 ID。");

    /// <summary>Holdings op guard.</summary>
    public static string DealOpNeedLogin => UiMessages.Get(
        "AccountDealsDealOpNeedLogin",
        "成交操作：请先登录。");

    /// <summary>Holdings op UI.</summary>
    public static string DealOpUiNotReady => UiMessages.Get(
        "AccountDealsDealOpUiNotReady",
        "成交操作：界面尚未就绪。");

    /// <summary>Title sentence-case.</summary>
    public static string DealOpTitle => UiMessages.Get("AccountDealsDealOpTitle", "成交操作");

    /// <summary>Title sentence-case.</summary>
    public static string MoreOpsTitle => UiMessages.Get("AccountDealsMoreOpsTitle", "更多操作");

    /// <summary>Hint text blocks.</summary>
    public static string CopyTransferHint => UiMessages.Get(
        "AccountDealsCopyTransferHint",
        "复制/转移会对转换关联成交一并处理。");

    /// <summary>Copy target label.</summary>
    public static string CopyToAccount => UiMessages.Get("AccountDealsCopyToAccount", "复制到账户");

    /// <summary>Transfer target label.</summary>
    public static string TransferToAccount => UiMessages.Get("AccountDealsTransferToAccount", "转移到账户");

    /// <summary>Delete menu item.</summary>
    public static string DeleteDeal => UiMessages.Get("AccountDealsDeleteDeal", "删除成交");

    /// <summary>Action without source.</summary>
    public static string CopyTransferNoSource => UiMessages.Get(
        "AccountDealsCopyTransferNoSource",
        "复制/转移：未找到源账户。");

    /// <summary>Transfer needs another account.</summary>
    public static string TransferNoOtherAccount => UiMessages.Get(
        "AccountDealsTransferNoOtherAccount",
        "转移：没有其他可用账户，请先新建账户。");

    /// <summary>Copy account list empty guard.</summary>
    public static string CopyNoAccount => UiMessages.Get(
        "AccountDealsCopyNoAccount",
        "复制：没有可用账户。");

    /// <summary>Account combo default suffix.</summary>
    public static string DefaultMark => UiMessages.Get("AccountDealsDefaultMark", "（默认）");

    /// <summary>Pick target account dialog sentence case.</summary>
    public static string PickAccountTransfer => UiMessages.Get(
        "AccountDealsPickAccountTransfer",
        "选择目标账户（转移）");

    /// <summary>Pick target account dialog sentence case.</summary>
    public static string PickAccountCopy => UiMessages.Get(
        "AccountDealsPickAccountCopy",
        "选择目标账户（复制）");

    /// <summary>Same-account copy warning title.</summary>
    public static string CopyConfirmTitle => UiMessages.Get(
        "AccountDealsCopyConfirmTitle",
        "拷贝确认");

    /// <summary>Cross-check for accidental same-account copy.</summary>
    public static string CopySameAccountHint => UiMessages.Get(
        "AccountDealsCopySameAccountHint",
        "源账户和目标账户相同，确定要复制吗？");

    /// <summary>Confirm label on copy warning.</summary>
    public static string ConfirmCopy => UiMessages.Get("AccountDealsConfirmCopy", "确定复制");

    /// <summary>MessageBox title for transfer confirmation.</summary>
    public static string ConfirmTransferTitle => UiMessages.Get(
        "AccountDealsConfirmTransferTitle",
        "确认转移");

    /// <summary>MessageBox title for copy confirmation.</summary>
    public static string ConfirmCopyTitle => UiMessages.Get(
        "AccountDealsConfirmCopyTitle",
        "确认复制");

    /// <summary>Delete confirm title.</summary>
    public static string DeleteRecordTitle => UiMessages.Get(
        "AccountDealsDeleteRecordTitle",
        "删除该条记录");

    /// <summary>Status / log transfer verb.</summary>
    public static string TransferredLead => UiMessages.Get("AccountDealsTransferredLead", "已转移");

    /// <summary>Status / log copy verb.</summary>
    public static string CopiedLead => UiMessages.Get("AccountDealsCopiedLead", "已复制");

    /// <summary>Entry verb.</summary>
    public static string EntryVerb => UiMessages.Get("AccountDealsEntryVerb", "录入");

    /// <summary>Diagnostics warm timing.</summary>
    public static string FormatDialogWarmMs(long ms) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDialogWarmMs", "交易录入对话框×7 {0}ms"),
            ms);

    /// <summary>Selected deal status (trimmed).</summary>
    public static string FormatSelectedDeal(string occurredAt, string biz, string fundCode) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsSelectedDeal", "已选中成交 {0} {1} {2}"),
            occurredAt,
            biz,
            fundCode)
        .Trim();

    /// <summary>Selected holding status.</summary>
    public static string FormatSelectedHolding(string fundCode, string fundName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsSelectedHolding", "已选中持仓 {0} {1}"),
            fundCode,
            fundName)
        .Trim();

    /// <summary>Trade filter opened.</summary>
    public static string FormatOpenedTradeFilter(string fundCode) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsOpenedTradeFilter", "已打开交易流水，过滤 {0}"),
            fundCode);

    /// <summary>Curve opened.</summary>
    public static string FormatOpenedCurve(string fundCode) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsOpenedCurve", "已打开收益曲线（{0}）"),
            fundCode);

    /// <summary>Selection guard for a target tab.</summary>
    public static string FormatNeedRowForTab(string targetTab) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsNeedRowForTab", "{0}该基金：请先选中持仓行。"),
            targetTab);

    /// <summary>Original share message.</summary>
    public static string FormatOriginalShare(string fundCode, string bookShare, string autoCarry) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsOriginalShare", "查看原始份额：{0} 账本份额 {1}（含自动结转 +{2}）"),
            fundCode,
            bookShare,
            autoCarry);

    /// <summary>Export suggested base name (snapshot file stem).</summary>
    public static string FormatExportSuggestedName(DateTime now) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsExportSuggestedName", "持仓_{0}"),
            now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture));

    /// <summary>Save picker failure.</summary>
    public static string FormatExportPickerFailed(string reason) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsExportPickerFailed", "导出数据：打开保存对话框失败，{0}"),
            reason);

    /// <summary>Write success.</summary>
    public static string FormatExportWritten(string path, int rows) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsExportWritten", "导出数据：已写入 {0}（{1} 行）"),
            path,
            rows);

    /// <summary>Write failure detail.</summary>
    public static string FormatExportWriteFailed(string reason) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsExportWriteFailed", "导出数据：写入失败，{0}"),
            reason);

    /// <summary>Edit not found.</summary>
    public static string FormatEditDealNotFound(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEditDealNotFound", "修改记录：未找到 DealID={0}。"),
            dealId);

    /// <summary>Edit unsupported type.</summary>
    public static string FormatEditUnsupportedType(int dealType) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEditUnsupportedType", "修改记录：{0}"),
            AccountDealTypeCapabilityPresenter.FormatUnsupportedReason(dealType));

    /// <summary>Delete not found.</summary>
    public static string FormatDeleteDealNotFound(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDeleteDealNotFound", "删除该条记录：未找到 DealID={0}。"),
            dealId);

    /// <summary>Delete unsupported type.</summary>
    public static string FormatDeleteUnsupportedType(int dealType) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDeleteUnsupportedType", "删除该条记录：{0}"),
            AccountDealTypeCapabilityPresenter.FormatUnsupportedReason(dealType));

    /// <summary>Pre-flight status before the entry opens.</summary>
    public static string FormatOpeningEntry(string targetTab) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsOpeningEntry", "正在打开{0}录入…"),
            targetTab);

    /// <summary>Entry exception.</summary>
    public static string FormatEntryException(string targetTab, string message) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEntryException", "{0}录入异常：{1}"),
            targetTab,
            message);

    /// <summary>Unsupported entry type.</summary>
    public static string FormatUnsupportedEntryType(string targetTab) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountDealsUnsupportedEntryType",
                "成交录入：不支持的类型「{0}」。"),
            targetTab);

    /// <summary>Holdings op not found row.</summary>
    public static string FormatDealOpNotFound(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDealOpNotFound", "成交操作：未找到 DealID={0}。"),
            dealId);

    /// <summary>Holdings op unsupported type line prefixed by fixed token.</summary>
    public static string FormatDealOpUnsupportedType(int dealType) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDealOpUnsupportedType", "成交操作：{0}"),
            AccountDealTypeCapabilityPresenter.FormatUnsupportedReason(dealType));

    /// <summary>Multi-line operation context.</summary>
    public static string FormatDealOpBody(
        string occurredAt,
        string label,
        string fundCode,
        string amount,
        string share,
        long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountDealsDealOpBody",
                "{0}  {1}  {2}\n金额 {3}  份额 {4}\nDealID={5}"),
            [
                occurredAt,
                label,
                fundCode,
                amount,
                share,
                dealId
            ]);

    /// <summary>Account combo row with default suffix.</summary>
    public static string FormatAccountOption(int accountId, string name, bool isDefault) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsAccountOption", "{0}  {1}{2}"),
            accountId,
            name,
            isDefault ? DefaultMark : string.Empty);

    /// <summary>Hint preamble for the transfer picker.</summary>
    public static string FormatTransferPrompt(string srcName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsTransferPrompt", "将成交从「{0}」转移到："),
            srcName);

    /// <summary>Hint preamble for the copy picker.</summary>
    public static string FormatCopyPrompt(string srcName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsCopyPrompt", "将成交复制到（源账户：{0}）："),
            srcName);

    /// <summary>Transfer imbalance warning.</summary>
    public static string FormatConfirmTransferBody(string destName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountDealsConfirmTransferBody",
                "选中的交易将转移到账户「{0}」。若买卖不平衡可能失衡，是否确定？"),
            destName);

    /// <summary>Copy imbalance warning.</summary>
    public static string FormatConfirmCopyBody(string destName) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountDealsConfirmCopyBody",
                "选中的交易将复制到账户「{0}」。若买卖不平衡可能失衡，是否确定？"),
            destName);

    /// <summary>Operation failure detail (verb mapped through Copy/Transfer).</summary>
    public static string FormatCopyTransferFailed(bool transfer, string error) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsCopyTransferFailed", "{0}失败：{1}"),
            transfer ? Transfer : Copy,
            error ?? string.Empty);

    /// <summary>Action log result line.</summary>
    public static string FormatCopyTransferDone(bool transfer, int destId, int? newDealId, string filePath) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsCopyTransferDone", "{0}成交 → AccID={1} 新DealID={2} → {3}"),
            [
                transfer ? TransferredLead : CopiedLead,
                destId,
                newDealId,
                filePath ?? string.Empty
            ]);

    /// <summary>Convert pair delete confirmation.</summary>
    public static string FormatConfirmDeleteConvert(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountDealsConfirmDeleteConvert",
                "确认删除转换成交 DealID={0}？将对侧一并删除。"),
            dealId);

    /// <summary>Ordinary deal delete confirmation.</summary>
    public static string FormatConfirmDeleteDeal(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsConfirmDeleteDeal", "确认删除该条记录 DealID={0}？"),
            dealId);

    /// <summary>Delete backend failure.</summary>
    public static string FormatDeleteFailed(string error) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDeleteFailed", "删除成交失败：{0}"),
            error ?? string.Empty);

    /// <summary>Delete success.</summary>
    public static string FormatDeleted(long dealId) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsDeleted", "已删除成交 DealID={0}"),
            dealId);

    /// <summary>Edit convert pair incomplete.</summary>
    public static string FormatEditPairMissing(string label) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEditPairMissing", "{0}编辑失败：未找到完整转换对。"),
            label);

    /// <summary>Entry login prompt.</summary>
    public static string FormatEntryNeedLogin(string targetTab) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEntryNeedLogin", "{0}录入：请先登录。"),
            targetTab);

    /// <summary>Entry UI not ready.</summary>
    public static string FormatEntryUiNotReady(string targetTab) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEntryUiNotReady", "{0}录入：界面尚未就绪。"),
            targetTab);

    /// <summary>Entry unsupported deal type.</summary>
    public static string FormatEntryUnsupportedDealType(string targetTab, int dealType) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEntryUnsupportedDealType", "{0}录入：{1}"),
            targetTab,
            AccountDealTypeCapabilityPresenter.FormatUnsupportedReason(dealType));

    /// <summary>Failure verb is entry or edit.</summary>
    public static string FormatEntryOrEditFailed(string targetTab, bool isEdit, string error) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsEntryOrEditFailed", "{0}{1}失败：{2}"),
            targetTab,
            isEdit ? Edit : EntryVerb,
            error ?? string.Empty);

    /// <summary>Single-row update success.</summary>
    public static string FormatUpdated(string targetTab, int? dealId, string filePath) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsUpdated", "{0}已更新 DealID={1} → {2}"),
            targetTab,
            dealId,
            filePath ?? string.Empty);

    /// <summary>Single-row append success.</summary>
    public static string FormatWritten(string targetTab, int? dealId, string filePath) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsWritten", "{0}已写入 DealID={1} → {2}"),
            targetTab,
            dealId,
            filePath ?? string.Empty);

    /// <summary>Convert pair save success.</summary>
    public static string FormatConvertPairUpdated(string targetTab, int? dealId, string filePath) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsConvertPairUpdated", "{0}已更新转换对 DealID={1} → {2}"),
            targetTab,
            dealId,
            filePath ?? string.Empty);

    /// <summary>Convert pair insert: the second DealID is the first plus one.</summary>
    public static string FormatConvertPairWritten(string targetTab, int? dealId, string filePath) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDealsConvertPairWritten", "{0}已写入 DealID={1}/{2} → {3}"),
            [
                targetTab,
                dealId,
                dealId is { } out0 ? out0 + 1 : (int?)null,
                filePath ?? string.Empty
            ]);

    /// <summary>Deal dialog title.</summary>
    public static string FormatDealDialogTitle(string targetTab, bool isEdit) =>
        isEdit
            ? string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountDealsDealDialogTitleEdit", "{0}成交编辑"),
                targetTab)
            : string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountDealsDealDialogTitleNew", "{0}成交录入"),
                targetTab);
}
