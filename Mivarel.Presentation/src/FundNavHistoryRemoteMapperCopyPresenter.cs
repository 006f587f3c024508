/*
 * Supplies the labels the history NAV mapper writes into board rows. Each one is looked up through
 * UiMessages by key, with the Chinese text passed as the second argument.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 历史净值远程映射层用户可见客户端文案，文案与 WinUI 壳解耦。
/// </summary>
public static class FundNavHistoryRemoteMapperCopyPresenter
{
    /// <summary>净值表远程补洞行类型。</summary>
    public static string HistoryNavType => UiMessages.Get("FundNavHistoryRemoteMapperHistoryNavType", "历史净值");
    /// <summary>远程补洞风格。</summary>
    public static string RemoteFillStyle => UiMessages.Get("FundNavHistoryRemoteMapperRemoteFillStyle", "远程补洞");
    /// <summary>现金管理风格。</summary>
    public static string CashManageStyle => UiMessages.Get("FundNavHistoryRemoteMapperCashManageStyle", "现金管理");
    /// <summary>净值列推导涨跌额。</summary>
    public static string FormatAdjRise(string navText)
    {
        // Places navText into {0} of the looked-up format using invariant culture. The mapper
        // passes a formatted NAV, which may itself be "---".
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FundNavHistoryRemoteMapperFormatAdjRise", "复权 {0}"), navText);
    }
}
