/*
 * Resolves the header and label texts for the peer-funds view by calling UiMessages.Get with a key
 * and a default Chinese text. Each property calls it again on every read, so nothing is cached
 * here.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// FundDetailPeerFundsView の見出し用テキストを解決する。
/// </summary>
public static class FundDetailPeerFundsCopyPresenter
{
    /// <summary>
    /// The four ExtraHeader properties are alternative captions, and callers decide which one to
    /// show.
    /// </summary>
    public static string ExtraHeaderSetupDate => UiMessages.Get("FundDetailPeerFundsExtraHeaderSetupDate", "成立日");

    public static string ExtraHeaderCompany => UiMessages.Get("FundDetailPeerFundsExtraHeaderCompany", "公司");

    public static string ExtraHeaderShare => UiMessages.Get("FundDetailPeerFundsExtraHeaderShare", "份额");

    public static string ExtraHeaderStar => UiMessages.Get("FundDetailPeerFundsExtraHeaderStar", "星级");

    /// <summary>
    /// 货币型判定用の説明文キーワード。
    /// </summary>
    public static string MoneyType => UiMessages.Get("FundDetailPeerFundsMoneyType", "货币型");

    /// <summary>
    /// 単位・復権ペアの UI 表示の前置語。
    /// </summary>
    public static string AdjNavPrefix => UiMessages.Get("FundDetailPeerFundsAdjNavPrefix", "复权");
}
