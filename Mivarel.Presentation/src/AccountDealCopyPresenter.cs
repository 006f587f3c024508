/*
 * Supplies the deal-grid texts for deal types, the empty-NAV placeholder, input sources and cash
 * amount headers. Every property calls UiMessages.Get on each read with a key and a Chinese
 * default, so nothing is cached and the text reflects UiMessages at the moment of access.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 基金成交 grid 多语言文案：成交类型、净值占位 `---`、输入溯源等。
/// </summary>
public static class AccountDealCopyPresenter
{
    /// <summary>
    /// Shown in place of a missing value; the default is three hyphens.
    /// </summary>
    public static string NullPlaceholder => UiMessages.Get("AcctDealNullPlaceholder", "---");

    public static string Subscribe => UiMessages.Get("AcctDealSubscribe", "认购");

    public static string Buy => UiMessages.Get("AcctDealBuy", "买入");

    public static string Redeem => UiMessages.Get("AcctDealRedeem", "赎回");

    public static string ConvertOut => UiMessages.Get("AcctDealConvertOut", "转换出");

    public static string ConvertIn => UiMessages.Get("AcctDealConvertIn", "转换入");

    public static string DividendCash => UiMessages.Get("AcctDealDividendCash", "现金分红");

    public static string DividendReinvest => UiMessages.Get("AcctDealDividendReinvest", "红利再投");

    public static string Split => UiMessages.Get("AcctDealSplit", "拆分");

    /// <summary>
    /// Cash movement labels, kept apart from the fund deal types above.
    /// </summary>
    public static string Deposit => UiMessages.Get("AcctDealDeposit", "存款");

    public static string Withdraw => UiMessages.Get("AcctDealWithdraw", "取款");

    public static string MoneyShare => UiMessages.Get("AcctDealMoneyShare", "货币份额");

    public static string ForceInc => UiMessages.Get("AcctDealForceInc", "强增");

    public static string ForceDec => UiMessages.Get("AcctDealForceDec", "强减");

    /// <summary>
    /// The three input-source labels: manual, automatic and bank import.
    /// </summary>
    public static string InputManual => UiMessages.Get("AcctDealInputManual", "手工");

    public static string InputAuto => UiMessages.Get("AcctDealInputAuto", "自动");

    public static string InputBankImport => UiMessages.Get("AcctDealInputBankImport", "银行导入");

    public static string NoNavYet => UiMessages.Get("AcctDealNoNavYet", "尚无净值");

    /// <summary>
    /// Column labels for withdrawal and deposit amounts, both in yuan.
    /// </summary>
    public static string AmountWithdrawYuan => UiMessages.Get("AcctDealAmountWithdrawYuan", "取款金额（元）");

    public static string AmountDepositYuan => UiMessages.Get("AcctDealAmountDepositYuan", "存款金额（元）");
}
