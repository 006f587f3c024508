/*
 * Supplies the announcement list's user-facing text: status, empty-state, failure and window
 * labels. Most values come from UiMessages by key, with a built-in Chinese fallback. The Format
 * methods fill the resulting template with string.Format under the invariant culture.
 * ResolveWindowLabel decides which window label is current, using IsStaleRangeEnd to switch to an
 * "as of" label when the anchor date is old.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundAnnouncementListCopyPresenter
{
    /// <summary>
    /// Fixed text, not looked up through UiMessages; ToRowView shows it for rows without a content
    /// type.
    /// </summary>
    public static string OtherType => "其他类型";
    public static string ColTitle => Translate("FundAnnouncementListColTitle", "标题");
    public static string FundCodeMustBeSixAlnum =>
        Translate("FundAnnouncementListFundCodeMustBeSixAlnum", "基金代码须为 6 位字母数字");
    public static string ListLoadFailedRetry =>
        Translate("FundAnnouncementListListLoadFailedRetry", "基金公告列表加载失败，请点击重试");
    public static string WindowRecent7DataDays =>
        Translate("FundAnnouncementListWindowRecent7DataDays", "近 7 个有数据日");
    public static string WindowRecent14Days => Translate("FundAnnouncementListWindowRecent14Days", "近 14 日");
    public static string EmptyPrivate => Translate("FundAnnouncementListEmptyPrivate", "暂无私募公告");
    public static string EmptyCollective => Translate("FundAnnouncementListEmptyCollective", "暂无集合理财公告");

    /// <summary>
    /// 锚日早于今日超过 <see cref="StaleAnchorDays"/> 天视为过期。
    /// <para>判定只看锚日 <c>rangeEndInclusive</c>，不看窗口起点。</para>
    /// </summary>
    public const int StaleAnchorDays = 365;

    /// <summary>
    /// Stale means strictly earlier than today minus 365 days: an anchor exactly 365 days back is
    /// not stale, and one 366 days back is.
    /// </summary>
    public static bool IsStaleRangeEnd(DateOnly rangeEndInclusive, DateOnly today) =>
        rangeEndInclusive < today.AddDays(-StaleAnchorDays);

    /// <summary>
    /// A translated template must keep the fallback's placeholder indices, because string.Format
    /// throws FormatException if the template refers to an index beyond the supplied arguments.
    /// </summary>
    public static string FormatListLoadFailed(string message) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatListLoadFailed", "基金公告列表加载失败：{0}"),
        message);

    public static string FormatNotFoundForFund(string fundCode) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatNotFoundForFund", "未找到与 {0} 相关的公告"),
        fundCode);

    public static string FormatEmptyPrivateWindow(string windowLabel) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatEmptyPrivateWindow", "暂无私募公告（{0}）"),
        windowLabel);

    public static string FormatEmptyCollectiveWindow(string windowLabel) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatEmptyCollectiveWindow", "暂无集合理财公告（{0}）"),
        windowLabel);

    public static string FormatEmptyPublicWindow(string windowLabel) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatEmptyPublicWindow", "暂无公募公告（{0}）"),
        windowLabel);

    /// <summary>
    /// The universe and window labels are joined with no separator, so "公募公告" and "近 14 日" give
    /// "公募公告近 14 日 0 条（接口正常）".
    /// </summary>
    public static string FormatZeroOk(string universeLabel, string windowLabel) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatZeroOk", "{0}{1} 0 条（接口正常）"),
        universeLabel,
        windowLabel);

    /// <summary>
    /// Example with the fallback template: "私募公告", 50, 120 and "近 14 日" read "私募公告已加载 50/120 条（近 14
    /// 日）".
    /// </summary>
    public static string FormatLoadedWindow(string universeLabel, int loaded, int total, string windowLabel) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatLoadedWindow", "{0}已加载 {1}/{2} 条（{3}）"),
        universeLabel,
        loaded,
        total,
        windowLabel);

    public static string FormatFundZeroOk(string universeLabel, string fundCode) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatFundZeroOk", "{0} {1} 0 条（接口正常）"),
        universeLabel,
        fundCode);

    public static string FormatFundLoaded(string universeLabel, string fundCode, int loaded, int total) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatFundLoaded", "{0} {1} 已加载 {2}/{3} 条"),
        universeLabel,
        fundCode,
        loaded,
        total);

    /// <summary>顶栏状态片段 <c>基金公告（近 7 个有数据日 · jjb）</c>。</summary>
    public static string OpenedStatusJjB => "基金公告（" + WindowRecent7DataDays + " · jjb）";

    /// <summary>
    /// Only the prefix text. FormatOpenFailed carries the same wording under its own key, so the
    /// two are translated separately.
    /// </summary>
    public static string OpenFailedPrefix => Translate(
        "FundAnnouncementListOpenFailedPrefix",
        "基金公告打开失败：");

    public static string FormatOpenFailed(string message) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatOpenFailed", "基金公告打开失败：{0}"),
        message);

    /// <summary>
    /// A null end date is treated as empty, which leaves just the prefix text.
    /// </summary>
    public static string FormatAsOfWindow(string endDateYyyyMmDd) => string.Format(
        CultureInfo.InvariantCulture,
        Translate("FdAnnListFormatAsOfWindow", "截至 {0}"),
        (endDateYyyyMmDd ?? string.Empty).Trim());

    /// <summary>
    /// 当前生效的窗口文案：
    /// <para>① <paramref name="recentFeedMode"/> 为真 → <see cref="WindowRecent7DataDays"/>；</para>
    /// <para>② 锚日已过期（<see cref="IsStaleRangeEnd"/>）→ <see cref="FormatAsOfWindow"/>"截至 &lt;yyyy-MM-dd&gt;"；</para>
    /// <para>③ 其余 → <see cref="WindowRecent14Days"/>。</para>
    /// </summary>
    public static string ResolveWindowLabel(bool recentFeedMode, DateOnly? rangeEndInclusive, DateOnly today)
    {
        // Recent-feed mode wins even when the anchor date is stale.
        if (recentFeedMode) return WindowRecent7DataDays;
        // A null range end never counts as stale and falls through to the 14-day label.
        if (rangeEndInclusive is { } end && IsStaleRangeEnd(end, today))
            return FormatAsOfWindow(end.ToString("yyyy-MM-dd"));
        return WindowRecent14Days;
    }

    private static string Translate(string key, string fallback) => UiMessages.Get(key, fallback);
}
