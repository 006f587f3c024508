/*
 * Maps deal codes to display copy from AccountDealCopyPresenter. Biz types are trimmed and
 * upper-cased for matching. Blank input gives the placeholder, and unknown or literal-text values
 * come back trimmed in their original case. Input type integers 0 to 2 map to manual, auto and
 * bank-import labels; any other value gives the placeholder.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public static class AccountDealBizTypeText
{
    public static string ToDisplay(string? bizType)
    {
        var raw = (bizType ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(raw))
            return AccountDealCopyPresenter.NullPlaceholder;

        var code = raw.ToUpperInvariant();
        return code switch
        {
            "SUBSCRIBE" => AccountDealCopyPresenter.Subscribe,
            "BUY" => AccountDealCopyPresenter.Buy,
            "REDEEM" => AccountDealCopyPresenter.Redeem,
            "CONVERT_OUT" => AccountDealCopyPresenter.ConvertOut,
            "CONVERT_IN" => AccountDealCopyPresenter.ConvertIn,
            "DIVIDEND" => AccountDealCopyPresenter.DividendCash,
            "DIVIDEND_REINVEST" => AccountDealCopyPresenter.DividendReinvest,
            "SPLIT" => AccountDealCopyPresenter.Split,
            "DEPOSIT" => AccountDealCopyPresenter.Deposit,
            "WITHDRAW" => AccountDealCopyPresenter.Withdraw,
            "HB_SHARE" => AccountDealCopyPresenter.MoneyShare,
            "FORCE_INC" => AccountDealCopyPresenter.ForceInc,
            "FORCE_DEC" => AccountDealCopyPresenter.ForceDec,
            "存款" => raw,
            "取款" => raw,
            _ => raw
        };
    }
}

public static class AccountDealInputTypeText
{
    public static string ToDisplay(int inputType)
        => inputType switch
        {
            0 => AccountDealCopyPresenter.InputManual,
            1 => AccountDealCopyPresenter.InputAuto,
            2 => AccountDealCopyPresenter.InputBankImport,
            _ => AccountDealCopyPresenter.NullPlaceholder
        };
}
