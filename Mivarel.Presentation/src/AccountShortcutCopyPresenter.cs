/*
 * Supplies the account-shortcut user texts; each property calls UiMessages.Get with its own key
 * and a Chinese literal on every read, and nothing is cached here. AccountShortcutTextHelper
 * compares incoming tab labels against some of these values and returns others as status lines, so
 * changing a text can change which branch a label takes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 账户中心快捷入口共用的用户文案。
/// </summary>
public static class AccountShortcutCopyPresenter
{
    /// <summary>
    /// Compared for equality against the trimmed tab label in ResolveTarget and
    /// BuildShortcutMidStatus; a tab carrying exactly this text selects the previous-account
    /// switch.
    /// </summary>
    public static string AliasPrevAccountLong => UiMessages.Get("AccountShortcutAliasPrevAccountLong", "上一个账户");

    /// <summary>
    /// Same comparison as the previous-account alias, but it selects the next-account switch.
    /// </summary>
    public static string AliasNextAccountLong => UiMessages.Get("AccountShortcutAliasNextAccountLong", "下一个账户");

    /// <summary>
    /// NormalizeTargetTab puts this in place of a null, empty or whitespace-only tab label, so it
    /// can appear in both the fallback status and the placeholder overlay.
    /// </summary>
    public static string UnknownPage => UiMessages.Get("AccountShortcutUnknownPage", "未知页面");

    /// <summary>
    /// Fallback status prefix: BuildShortcutMidStatus appends the tab label to it when no status
    /// below matches.
    /// </summary>
    public static string MidPrefix => UiMessages.Get("AccountShortcutMidPrefix", "账户快捷入口：");

    /// <summary>
    /// Appended directly to the normalized tab label for the placeholder overlay; the default
    /// starts with a space to separate the two.
    /// </summary>
    public static string PlaceholderSuffix => UiMessages.Get("AccountShortcutPlaceholderSuffix", " 页面后续接入。");

    /// <summary>
    /// The Status texts that follow are the lines BuildShortcutMidStatus returns for recognised
    /// labels. Several labels can share one; the overview section and its alias both give this one.
    /// </summary>
    public static string StatusOverview => UiMessages.Get("AccountShortcutStatusOverview", "账户快捷入口：已打开账户概况");

    public static string StatusManage => UiMessages.Get("AccountShortcutStatusManage", "账户快捷入口：已打开账户管理");

    public static string StatusCreate => UiMessages.Get("AccountShortcutStatusCreate", "账户快捷入口：新建账户（本机 accounts.json）");

    public static string StatusPrevAccount => UiMessages.Get("AccountShortcutStatusPrevAccount", "账户快捷入口：切换到上一本机账户");

    public static string StatusNextAccount => UiMessages.Get("AccountShortcutStatusNextAccount", "账户快捷入口：切换到下一本机账户");

    public static string StatusSwitch => UiMessages.Get("AccountShortcutStatusSwitch", "账户快捷入口：已打开本机账户切换");

    public static string StatusSync => UiMessages.Get("AccountShortcutStatusSync", "账户快捷入口：已同步账户数据");

    public static string StatusHoldings => UiMessages.Get("AccountShortcutStatusHoldings", "账户快捷入口：已打开基金持仓");

    public static string StatusTradeFlow => UiMessages.Get("AccountShortcutStatusTradeFlow", "账户快捷入口：已打开交易流水");

    public static string StatusCashFlow => UiMessages.Get("AccountShortcutStatusCashFlow", "账户快捷入口：已打开资金流水");

    public static string StatusHistory => UiMessages.Get("AccountShortcutStatusHistory", "账户快捷入口：已打开历史持仓");

    public static string StatusValuation => UiMessages.Get("AccountShortcutStatusValuation", "账户快捷入口：已打开持仓估值");

    public static string StatusPeriod => UiMessages.Get("AccountShortcutStatusPeriod", "账户快捷入口：已打开区间统计");

    public static string StatusCurve => UiMessages.Get("AccountShortcutStatusCurve", "账户快捷入口：已打开收益曲线");

    public static string StatusDiagnosis => UiMessages.Get("AccountShortcutStatusDiagnosis", "账户快捷入口：已打开账户诊断");

    /// <summary>
    /// From here to StatusWithdraw each trade action gets its own status, even though ResolveTarget
    /// sends all of them to one trade-operation target.
    /// </summary>
    public static string StatusSubscribe => UiMessages.Get("AccountShortcutStatusSubscribe", "账户快捷入口：认购（本机 accounts.json 成交录入）");

    public static string StatusPurchase => UiMessages.Get("AccountShortcutStatusPurchase", "账户快捷入口：申购（本机 accounts.json 成交录入）");

    public static string StatusRedeem => UiMessages.Get("AccountShortcutStatusRedeem", "账户快捷入口：赎回（本机 accounts.json 成交录入）");

    public static string StatusConvert => UiMessages.Get("AccountShortcutStatusConvert", "账户快捷入口：转换（本机 accounts.json 转出+转入）");

    public static string StatusSip => UiMessages.Get("AccountShortcutStatusSip", "账户快捷入口：定投（本机 accounts.json 定投计划）");

    public static string StatusDividend => UiMessages.Get("AccountShortcutStatusDividend", "账户快捷入口：分红（本机 accounts.json 现金分红/红利再投）");

    public static string StatusCashDividend => UiMessages.Get("AccountShortcutStatusCashDividend", "账户快捷入口：现金分红（本机 accounts.json 成交录入）");

    public static string StatusReinvest => UiMessages.Get("AccountShortcutStatusReinvest", "账户快捷入口：红利再投（本机 accounts.json 成交录入）");

    public static string StatusSplit => UiMessages.Get("AccountShortcutStatusSplit", "账户快捷入口：拆分（本机 accounts.json 增加份额）");

    public static string StatusMoneyShare => UiMessages.Get("AccountShortcutStatusMoneyShare", "账户快捷入口：货币份额（本机 accounts.json 更新份额）");

    public static string StatusDeposit => UiMessages.Get("AccountShortcutStatusDeposit", "账户快捷入口：存款（本机 accounts.json 成交录入）");

    public static string StatusWithdraw => UiMessages.Get("AccountShortcutStatusWithdraw", "账户快捷入口：取款（本机 accounts.json 成交录入）");

    public static string StatusHelp => UiMessages.Get("AccountShortcutStatusHelp", "账户快捷入口：已打开账号中心帮助提示");

    public static string StatusAssetsPage => UiMessages.Get("AccountShortcutStatusAssetsPage", "账户快捷入口：已打开资产页");

    public static string StatusAccountReport => UiMessages.Get("AccountShortcutStatusAccountReport", "账户快捷入口：已打开账户报表");
}
