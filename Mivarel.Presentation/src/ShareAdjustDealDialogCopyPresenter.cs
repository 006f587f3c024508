/*
 * Supplies the texts for the share-adjust dialog, which covers money-fund share updates and
 * splits. Each text is read through UiMessages.Get with a key and a Chinese text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 份额调整（货币份额更新 / 拆分）对话框文案，经 <see cref="UiMessages"/> 取值。
/// </summary>
public static class ShareAdjustDealDialogCopyPresenter
{
    public static string UpdatedShare
        => UiMessages.Get("ShareAdjustDealDialogUpdatedShare", "更新后份额");

    public static string SplitAddedShare
        => UiMessages.Get("ShareAdjustDealDialogSplitAddedShare", "拆分增加份额");

    public static string NotMoneyFundForHbUpdate
        => UiMessages.Get("ShareAdjustDealDialogNotMoneyFundForHbUpdate", "该基金不是货币型基金，货币份额更新仅适用于货币型基金。");

    /// <summary>
    /// Unlike the other warnings, this text says saving is unaffected; the no-split, no-NAV and
    /// zero-share texts say that entry cannot proceed.
    /// </summary>
    public static string NoWanFenYieldSoft
        => UiMessages.Get("ShareAdjustDealDialogNoWanFenYieldSoft", "该日无万份收益数据，请确认更新日期（不影响保存）。");

    public static string NoSplitThatDay
        => UiMessages.Get("ShareAdjustDealDialogNoSplitThatDay", "该日没有拆分！该日无拆分数据，无法录入。");

    public static string NoNavThatDay
        => UiMessages.Get("ShareAdjustDealDialogNoNavThatDay", "该日无净值！该日净值数据缺失，无法录入。");

    public static string ZeroShareNeedHolding
        => UiMessages.Get("ShareAdjustDealDialogZeroShareNeedHolding", "该日该基金份额为0！请先录入持仓，再录拆分。");
}
