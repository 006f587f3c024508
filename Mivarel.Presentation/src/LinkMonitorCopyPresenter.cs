/*
 * Supplies the link-monitor window's texts. Each property looks its text up by key through
 * UiMessages.Get on every read, paired with a Chinese default string. The Format methods fill
 * counts, local timestamps or an error message into looked-up templates using invariant culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class LinkMonitorCopyPresenter
{
    public static string StatusOk => UiMessages.Get("LinkMonStatusOk", "通");
    public static string StatusFail => UiMessages.Get("LinkMonStatusFail", "失败");
    public static string StatusSkip => UiMessages.Get("LinkMonStatusSkip", "跳过");

    public static string SessionTitle => UiMessages.Get("LinkMonSessionTitle", "会话摘要");
    public static string LoggedIn => UiMessages.Get("LinkMonLoggedIn", "已登录");
    public static string LoggedOut => UiMessages.Get("LinkMonLoggedOut", "未登录");
    /// <summary>
    /// The prefix carries its own leading separator, so LinkMonitorPresenter.BuildSessionRow
    /// appends it straight after the login-state text.
    /// </summary>
    public static string UserPrefix => UiMessages.Get("LinkMonUserPrefix", " | 用户=");

    public static string OsTitle => UiMessages.Get("LinkMonOsTitle", "本机网");
    public static string BizApiTitle => UiMessages.Get("LinkMonBizApiTitle", "业务接口");
    public static string NoInternetAccess => UiMessages.Get("LinkMonNoInternetAccess", "无 InternetAccess");
    public static string CompanyListReady => UiMessages.Get("LinkMonCompanyListReady", "公司列表就绪");
    public static string CompanyListNotReady => UiMessages.Get("LinkMonCompanyListNotReady", "公司列表未就绪");

    public static string RefreshProbing => UiMessages.Get("LinkMonRefreshProbing", "最近刷新: 探测中…");
    public static string ProbeFailedSummary => UiMessages.Get("LinkMonProbeFailedSummary", "链路监控探测失败");

    /// <summary>
    /// Placeholders are filled in ok, fail, skip order; with the default template, (3, 1, 0) gives
    /// "链路监控：3 通 / 1 失败 / 0 跳过".
    /// </summary>
    public static string FormatSummary(int ok, int fail, int skip) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LinkMonFormatSummary", "链路监控：{0} 通 / {1} 失败 / {2} 跳过"),
            ok,
            fail,
            skip);

    /// <summary>
    /// The instant is shifted to the machine's local time zone before formatting, so the shown
    /// clock follows local time rather than the offset it was stored with.
    /// </summary>
    public static string FormatRefreshOk(DateTimeOffset refreshedAt) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LinkMonFormatRefreshOk", "最近刷新: {0:yyyy-MM-dd HH:mm:ss} (成功)"),
            refreshedAt.ToLocalTime());

    public static string FormatRefreshPartialFail(DateTimeOffset refreshedAt) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LinkMonFormatRefreshPartialFail", "最近刷新: {0:yyyy-MM-dd HH:mm:ss} (部分失败)"),
            refreshedAt.ToLocalTime());

    /// <summary>
    /// Reuses the main menu entry text, so the window title and its menu item read the same.
    /// </summary>
    public static string WindowTitle => MainChromeDefinitionCopyPresenter.MenuDataLinkMonitor;

    /// <summary>
    /// The message is inserted as given, with no trimming or length limit.
    /// </summary>
    public static string FormatRefreshProbeException(string message) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("LinkMonFormatRefreshProbeException", "最近刷新: 探测异常 | {0}"),
            message);
}
