/*
 * Supplies the text for the private-fund heavy-holdings panel: labels, statuses, accessibility
 * names and formatted lines. Each property looks up a message key through UiMessages.Get with a
 * Chinese fallback. Because the getters are expression-bodied, the lookup runs again on every
 * access. The Format methods take their templates from the same lookup and fill them under the
 * current culture, so a localized template may reorder or reword around the placeholders.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 私募重仓股面板文案（提示、状态、无障碍名称与格式化文本）。
/// </summary>
public static class PrivatePeHoldersCopyPresenter
{
    public static string StillOnList => UiMessages.Get("PeHoldersStillOnList", "仍在榜");
    public static string HitCount => UiMessages.Get("PeHoldersHitCount", "命中数");
    public static string ByStock => UiMessages.Get("PeHoldersByStock", "按个股");
    public static string ByFund => UiMessages.Get("PeHoldersByFund", "按基金");
    public static string Entered => UiMessages.Get("PeHoldersEntered", "入榜");
    public static string Reduced => UiMessages.Get("PeHoldersReduced", "减仓");
    public static string Exited => UiMessages.Get("PeHoldersExited", "出榜");
    public static string Increased => UiMessages.Get("PeHoldersIncreased", "加仓");
    public static string SharePct => UiMessages.Get("PeHoldersSharePct", "占比");
    public static string Holding => UiMessages.Get("PeHoldersHolding", "持有");
    public static string PanelTitle => UiMessages.Get("PeHoldersPanelTitle", "私募重仓股");
    public static string PanelSubtitle => UiMessages.Get("PeHoldersPanelSubtitle", "十大流通股东 × 私募名录精确匹配；占比=占流通 A 股");
    public static string PanelLayoutHint => UiMessages.Get("PeHoldersPanelLayoutHint", "列表为可展开行（按股/按产品），与公募/集合表体范式不同");
    public static string PanelFooterDisclaimer => UiMessages.Get("PeHoldersPanelFooterDisclaimer", "切片参考：十大流通股东披露 × 私募名录匹配，非完整持仓、非占净值比例。");
    public static string ExpandHoldingsTooltip => UiMessages.Get("PeHoldersExpandHoldingsTooltip", "展开持仓");
    public static string StatusLoading => UiMessages.Get("PeHoldersStatusLoading", "正在加载私募重仓股…");
    /// <summary>
    /// DataLead and EmDash are fragments composed by FormatFreshness rather than standalone labels;
    /// changing either changes the freshness line.
    /// </summary>
    public static string DataLead => UiMessages.Get("PeHoldersDataLead", "数据 ");
    public static string EmDash => UiMessages.Get("PeHoldersEmDash", "—");
    public static string StatusLoaded => UiMessages.Get("PeHoldersStatusLoaded", "私募重仓股已加载");
    /// <summary>
    /// LoadFailedPrefix is the first argument to the PeHoldersLoadFailed template in
    /// FormatLoadFailed, so it also appears wherever that text is shown.
    /// </summary>
    public static string LoadFailedPrefix => UiMessages.Get("PeHoldersLoadFailedPrefix", "加载失败：");
    public static string StatusLoadFailed => UiMessages.Get("PeHoldersStatusLoadFailed", "私募重仓股加载失败");
    public static string EmptyFilter => UiMessages.Get("PeHoldersEmptyFilter", "当前筛选无命中");
    public static string RetryAction => UiMessages.Get("PeHoldersRetryAction", "重试");
    public static string ClearFilterAction => UiMessages.Get("PeHoldersClearFilterAction", "清除筛选");
    public static string AutomationList => UiMessages.Get("PeHoldersAutomationList", "私募重仓股列表");
    public static string AutomationYear => UiMessages.Get("PeHoldersAutomationYear", "重仓股年份");
    public static string AutomationQuarter => UiMessages.Get("PeHoldersAutomationQuarter", "重仓股季度");
    public static string AutomationChangesOnly => UiMessages.Get("PeHoldersAutomationChangesOnly", "仅看变化");
    public static string AutomationSearch => UiMessages.Get("PeHoldersAutomationSearch", "重仓股搜索");

    /// <summary>
    /// A null, empty or whitespace-only window is replaced by EmDash, so with default messages "  "
    /// yields "数据 —". Any other value is inserted untrimmed after the lead.
    /// </summary>
    public static string FormatFreshness(string quarterOrWindow) =>
        string.Format(System.Globalization.CultureInfo.CurrentCulture, UiMessages.Get("PeHoldersFreshness", "{0}{1}"), DataLead, string.IsNullOrWhiteSpace(quarterOrWindow) ? EmDash : quarterOrWindow);

    /// <summary>
    /// The message is inserted unchanged. string.Format renders a null argument as empty, so a null
    /// message leaves just "加载失败：" with default messages.
    /// </summary>
    public static string FormatLoadFailed(string message) =>
        string.Format(System.Globalization.CultureInfo.CurrentCulture, UiMessages.Get("PeHoldersLoadFailed", "{0}{1}"), LoadFailedPrefix, message);

    /// <summary>
    /// With default messages, 12 stocks, 30 products and quarter label "Q2" give "命中个股 12 · 产品 30 ·
    /// 当前季 Q2". The counts come straight from the caller and are not checked here.
    /// </summary>
    public static string FormatHitSummary(int stockCount, int productCount, string selectedQuarterLabel) =>
        string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("PeHoldersHitSummary", "命中个股 {0} · 产品 {1} · 当前季 {2}"),
            stockCount,
            productCount,
            selectedQuarterLabel);

    /// <summary>
    /// The caller supplies how many rows were left out. For example, 250 renders "其余 250
    /// 条已省略（防界面卡顿）", and zero or negative values are formatted as given.
    /// </summary>
    public static string FormatOmittedTitle(int omitted) =>
        string.Format(System.Globalization.CultureInfo.CurrentCulture, UiMessages.Get("PeHoldersOmittedTitle", "其余 {0} 条已省略（防界面卡顿）"), omitted);
}
