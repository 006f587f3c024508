/*
 * Maps Legacy deal type integers to localized display labels. Known values resolve through a
 * switch to properties of LegacyDealTypeLabelCopyPresenter, and any other value gets a formatted
 * "type N" style label. The copy class fetches each label from UiMessages by key together with
 * literal Chinese text.
 */
namespace Mivarel.Presentation;
using Mivarel.Application.Ui;

/// <summary>Maps Legacy TradeType (Invest DealType) integers to display labels.</summary>
public static class LegacyDealTypeLabelPresenter
{
    /// <summary>
    /// These values are matched by the switch below, so changing a number changes which label an
    /// incoming integer receives.
    /// </summary>
    public const int Subscribe = 1;
    public const int Purchase = 2;
    public const int Redeem = 3;
    public const int ConvertOut = 4;
    public const int ConvertIn = 5;
    public const int DividendCash = 6;
    public const int DividendReinvest = 7;
    public const int Split = 8;
    public const int TimerBuy = 9;
    public const int UpdateHbShare = 10;
    /// <summary>
    /// Deposit and withdraw sit at 51 and 52, so values 11 through 50 fall to the unknown-type
    /// label.
    /// </summary>
    public const int Deposit = 51;
    public const int Withdraw = 52;

    /// <summary>
    /// Convert-out (4) and convert-in (5) share one label. Example: 4 and 5 both return the Convert
    /// copy, while 12 returns FormatUnknownType(12).
    /// </summary>
    public static string ToLabel(int dealType) =>
        dealType switch
        {
            Subscribe => LegacyDealTypeLabelCopyPresenter.Subscribe,
            Purchase => LegacyDealTypeLabelCopyPresenter.Purchase,
            Redeem => LegacyDealTypeLabelCopyPresenter.Redeem,
            ConvertOut or ConvertIn => LegacyDealTypeLabelCopyPresenter.Convert,
            DividendCash => LegacyDealTypeLabelCopyPresenter.DividendCash,
            DividendReinvest => LegacyDealTypeLabelCopyPresenter.DividendReinvest,
            Split => LegacyDealTypeLabelCopyPresenter.Split,
            TimerBuy => LegacyDealTypeLabelCopyPresenter.TimerBuy,
            UpdateHbShare => LegacyDealTypeLabelCopyPresenter.UpdateHbShare,
            Deposit => LegacyDealTypeLabelCopyPresenter.Deposit,
            Withdraw => LegacyDealTypeLabelCopyPresenter.Withdraw,
            _ => LegacyDealTypeLabelCopyPresenter.FormatUnknownType(dealType),
        };
}

/// <summary>Copy for Legacy deal type display labels (Presentation-owned).</summary>
public static class LegacyDealTypeLabelCopyPresenter
{
    /// <summary>
    /// Each property is expression-bodied, so UiMessages.Get runs again on every access and no
    /// label is cached.
    /// </summary>
    public static string Subscribe =>
        UiMessages.Get("LegacyDealTypeLabelSubscribe", "认购");

    public static string Purchase =>
        UiMessages.Get("LegacyDealTypeLabelPurchase", "申购");

    public static string Redeem =>
        UiMessages.Get("LegacyDealTypeLabelRedeem", "赎回");

    public static string Convert =>
        UiMessages.Get("LegacyDealTypeLabelConvert", "转换");

    public static string DividendCash =>
        UiMessages.Get("LegacyDealTypeLabelDividendCash", "现金分红");

    public static string DividendReinvest =>
        UiMessages.Get("LegacyDealTypeLabelDividendReinvest", "红利再投");

    public static string Split =>
        UiMessages.Get("LegacyDealTypeLabelSplit", "拆分");

    public static string TimerBuy =>
        UiMessages.Get("LegacyDealTypeLabelTimerBuy", "定投");

    public static string UpdateHbShare =>
        UiMessages.Get("LegacyDealTypeLabelUpdateHbShare", "货币份额");

    public static string Deposit =>
        UiMessages.Get("LegacyDealTypeLabelDeposit", "存款");

    public static string Withdraw =>
        UiMessages.Get("LegacyDealTypeLabelWithdraw", "取款");

    /// <summary>{0} is Legacy DealType integer.</summary>
    public static string FormatUnknownType(int dealType) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("LegacyDealTypeLabelFormatUnknownType", "类型{0}"),
            dealType);
}
