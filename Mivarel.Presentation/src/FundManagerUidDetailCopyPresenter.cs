/*
 * Gives the titles and labels for a single manager's detail view. The plain properties return
 * fixed labels. The Format methods fill a localized template with string.Format under the
 * invariant culture, so numbers appear without culture-specific digit grouping.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundManagerUidDetailCopyPresenter
{
    public static string DefaultManagerName
        => UiMessages.Get("FundManagerUidDetailDefaultManagerName", "基金经理");

    public static string StatusActive
        => UiMessages.Get("FundManagerUidDetailStatusActive", "在任");

    public static string UntilNow
        => UiMessages.Get("FundManagerUidDetailUntilNow", "至今");

    public static string ActiveFundsTitle
        => UiMessages.Get("FundManagerUidDetailActiveFundsTitle", "在管产品");

    public static string TenuresTitle
        => UiMessages.Get("FundManagerUidDetailTenuresTitle", "任职经历");

    /// <summary>
    /// The template begins with a space and a middle dot so the result can be appended straight
    /// after other header text, for example "… · 评级日 2024-01-31".
    /// </summary>
    public static string FormatRatingDateHint(string ratingDate)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdMgrUidFormatRatingDateHint", " · 评级日 {0}"),
            ratingDate);

    public static string FormatActiveFundsTitle(int count)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdMgrUidFormatActiveFundsTitle", "在管产品（{0} 只）"),
            count);

    /// <summary>
    /// The three counts are printed as given and are not checked against one another; for example,
    /// 5, 2 and 3 give "任职经历（5 段 · 现任 2 / 历任 3）".
    /// </summary>
    public static string FormatTenuresTitle(int total, int current, int former)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdMgrUidFormatTenuresTitle", "任职经历（{0} 段 · 现任 {1} / 历任 {2}）"),
            total, current, former);

    /// <summary>
    /// This template carries its own "至今" text and does not reuse the UntilNow property, so
    /// localizing one leaves the other unchanged.
    /// </summary>
    public static string FormatTenureUntilNow(string start)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdMgrUidFormatTenureUntilNow", "{0} — 至今"),
            start);
}
