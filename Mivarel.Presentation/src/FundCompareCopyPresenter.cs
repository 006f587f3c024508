/*
 * Supplies short localized texts for the fund compare page. Each property calls UiMessages.Get on
 * every read with its own key and an inline Chinese text. Nothing is cached here, so a change in
 * what UiMessages returns shows up on the next read.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundCompareCopyPresenter
{
    /// <summary>
    /// Every key here is the FcCol prefix followed by the property name.
    /// </summary>
    public static string SiteStar => UiMessages.Get("FcColSiteStar", "站内星");
    public static string EquitySleeve => UiMessages.Get("FcColEquitySleeve", "股票仓");
    public static string OneYear => UiMessages.Get("FcColOneYear", "1年");
    public static string OneMonth => UiMessages.Get("FcColOneMonth", "1月");
    public static string ThreeYear => UiMessages.Get("FcColThreeYear", "3年");
    public static string ThreeMonth => UiMessages.Get("FcColThreeMonth", "3月");
    public static string Ytd => UiMessages.Get("FcColYtd", "今年");
    public static string Code => UiMessages.Get("FcColCode", "代码");
    public static string HalfYear => UiMessages.Get("FcColHalfYear", "半年");
    public static string Name => UiMessages.Get("FcColName", "名称");
    public static string Drawdown => UiMessages.Get("FcColDrawdown", "回撤");
    /// <summary>
    /// Drawdown and MaxDrawdown use separate keys, so each text can be changed on its own.
    /// </summary>
    public static string MaxDrawdown => UiMessages.Get("FcColMaxDrawdown", "最大回撤");
    public static string Fund => UiMessages.Get("FcColFund", "基金");
    public static string Stock => UiMessages.Get("FcColStock", "股票");
    public static string Industry => UiMessages.Get("FcColIndustry", "行业");
    public static string Company => UiMessages.Get("FcColCompany", "公司");
    public static string EstablishDate => UiMessages.Get("FcColEstablishDate", "成立日");
    public static string CurrentManager => UiMessages.Get("FcColCurrentManager", "现任经理");
    public static string TodayChange => UiMessages.Get("FcColTodayChange", "今天涨跌");
    public static string Sharpe => UiMessages.Get("FcColSharpe", "夏普");
    public static string Type => UiMessages.Get("FcColType", "类型");
    /// <summary>
    /// Manager and CurrentManager are likewise separate keys with separate inline texts.
    /// </summary>
    public static string Manager => UiMessages.Get("FcColManager", "经理");
    public static string Highlight => UiMessages.Get("FcColHighlight", "要点");
    public static string Day => UiMessages.Get("FcColDay", "日");
}
