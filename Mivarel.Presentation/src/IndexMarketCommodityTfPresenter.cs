/*
 * Decides which chart periods a detail page may offer and how much minute data it fetches, with
 * gold and oil entries getting a wider set than other markets. IsGoldOrOilEntry picks the mode,
 * and ResolveDropdownPeriods and IsAllowedPeriod apply it. The two ResolvePeriodWhen… methods
 * return a replacement period when switching modes, or null when the current one can stay. The
 * minute helpers turn a period's bucket from IndexMarketPeriodCatalog into a first-paint day count
 * and a longer lookback day count, and NeedsMinuteLookbackExtend compares the two.
 */
namespace Mivarel.Presentation;

/// <summary>黄金 / 原油 K 线周期白名单与 UI 标签。</summary>
public static class IndexMarketCommodityTfPresenter
{
    /// <summary>分钟 K 首屏上屏根数上限。</summary>
    public const int MinuteFirstPaintBarBudget = 360;

    /// <summary>
    /// Periods offered outside gold and oil; IsStandardDropdownPeriod accepts exactly these four,
    /// so the two must change together.
    /// </summary>
    public static readonly IndexMarketPeriodKind[] StandardDropdownPeriods =
    {
        IndexMarketPeriodKind.Intraday,
        IndexMarketPeriodKind.Daily,
        IndexMarketPeriodKind.Weekly,
        IndexMarketPeriodKind.Monthly
    };

    /// <summary>
    /// Gold and oil periods; IsDropdownPeriod accepts the same seven kinds. Intraday is not among
    /// them, which is why a list jump into gold or oil turns Intraday into DefaultPeriod.
    /// </summary>
    public static readonly IndexMarketPeriodKind[] DropdownPeriods =
    {
        IndexMarketPeriodKind.Min1,
        IndexMarketPeriodKind.Min5,
        IndexMarketPeriodKind.Min30,
        IndexMarketPeriodKind.Min240,
        IndexMarketPeriodKind.Daily,
        IndexMarketPeriodKind.Weekly,
        IndexMarketPeriodKind.Monthly
    };

    public static readonly int[] CTraderEmaPeriods = { 8, 21, 55, 89, 144, 377 };

    /// <summary>
    /// Returned by ResolvePeriodWhenEnteringGoldOil when a list jump lands on a period outside
    /// DropdownPeriods.
    /// </summary>
    public static IndexMarketPeriodKind DefaultPeriod => IndexMarketPeriodKind.Daily;

    public static string Min240DropdownLabel => "4小时";

    /// <summary>黄金 / 原油代码（主列表）。</summary>
    public static bool IsGoldOrOilCode(string code)
    {
        // Null becomes empty, and case and surrounding spaces are ignored, so " xau " matches XAU.
        var normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
        return normalized is "AU" or "CL" or "SC" or "XAU" or "WTI" or "XAUUSD" or "BRENT" or "SPOTCRUDE";
    }

    /// <summary>详情条目是否为黄金 / 原油（交易时段 + 专属 TF）。</summary>
    public static bool IsGoldOrOilEntry(IndexMarketEntry? entry)
    {
        if (entry is null)
        {
            return false;
        }

        if (IsGoldOrOilCode(entry.Code))
        {
            return true;
        }

        // A code outside the list still counts when the session timeline resolves the entry to the
        // gold or oil session name, compared case-insensitively.
        var session = IndexMarketSessionTimeline.Resolve(entry);
        return string.Equals(session, "gold_session", StringComparison.OrdinalIgnoreCase)
            || string.Equals(session, "oil_session", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>详情页周期下拉项：普通全市场 4 项；黄金 / 原油展开 1 分钟 / 5 分钟 / 30 分钟 / 4小时。</summary>
    public static IndexMarketPeriodKind[] ResolveDropdownPeriods(bool goldOil) =>
        goldOil ? DropdownPeriods : StandardDropdownPeriods;

    /// <summary>下拉 / 工具栏展示文案（sheet 与 cockpit segmented 共用）。</summary>
    public static string GetDropdownLabel(IndexMarketPeriodKind kind)
    {
        // The minute kinds and the three longer periods have fixed labels here; any other kind,
        // such as Intraday, falls through to the catalog label.
        return kind switch
        {
            IndexMarketPeriodKind.Min1 => "1分钟",
            IndexMarketPeriodKind.Min5 => "5分钟",
            IndexMarketPeriodKind.Min30 => "30分钟",
            IndexMarketPeriodKind.Min240 => Min240DropdownLabel,
            IndexMarketPeriodKind.Daily => IndexMarketPeriodCopyPresenter.Daily,
            IndexMarketPeriodKind.Weekly => IndexMarketPeriodCopyPresenter.Weekly,
            IndexMarketPeriodKind.Monthly => IndexMarketPeriodCopyPresenter.Monthly,
            _ => IndexMarketPeriodCatalog.GetLabel(kind)
        };
    }

    public static bool IsDropdownPeriod(IndexMarketPeriodKind kind)
    {
        return kind switch
        {
            IndexMarketPeriodKind.Daily
                or IndexMarketPeriodKind.Weekly
                or IndexMarketPeriodKind.Monthly
                or IndexMarketPeriodKind.Min1
                or IndexMarketPeriodKind.Min5
                or IndexMarketPeriodKind.Min30
                or IndexMarketPeriodKind.Min240 => true,
            _ => false
        };
    }

    public static bool IsStandardDropdownPeriod(IndexMarketPeriodKind kind) =>
        kind is IndexMarketPeriodKind.Intraday
            or IndexMarketPeriodKind.Daily
            or IndexMarketPeriodKind.Weekly
            or IndexMarketPeriodKind.Monthly;

    /// <summary>
    /// goldOil picks the whitelist: Intraday is allowed only when it is false, and the four minute
    /// periods only when it is true.
    /// </summary>
    public static bool IsAllowedPeriod(IndexMarketPeriodKind kind, bool goldOil)
    {
        return goldOil ? IsDropdownPeriod(kind) : IsStandardDropdownPeriod(kind);
    }

    public static bool IsCommodityMinuteTf(IndexMarketPeriodKind kind) =>
        kind is IndexMarketPeriodKind.Min1 or IndexMarketPeriodKind.Min5 or IndexMarketPeriodKind.Min30 or IndexMarketPeriodKind.Min240;

    /// <summary>离开黄金 / 原油时：分钟 TF 退回日 K；其余不处理。</summary>
    public static IndexMarketPeriodKind? ResolvePeriodWhenLeavingGoldOil(IndexMarketPeriodKind current)
    {
        // Null means keep the current period. Min30 gives Daily, while Weekly and Intraday give
        // null.
        return IsCommodityMinuteTf(current)
            ? IndexMarketPeriodKind.Daily
            : null;
    }

    /// <summary>进入黄金 / 原油时：从列表跳入时非下拉周期退回默认周期；浏览 chip 反向进入统一切日 K。</summary>
    public static IndexMarketPeriodKind? ResolvePeriodWhenEnteringGoldOil(
        IndexMarketPeriodKind current,
        bool fromBrowse)
    {
        // From the browse chip the result is Daily even when the current period is already valid
        // for gold or oil, such as Min5; only Daily itself gives null.
        if (fromBrowse)
        {
            return current != IndexMarketPeriodKind.Daily
                ? IndexMarketPeriodKind.Daily
                : null;
        }

        // From a list jump, any member of DropdownPeriods is kept (null) and anything else, such
        // as Intraday, becomes DefaultPeriod.
        return IsDropdownPeriod(current)
            ? null
            : DefaultPeriod;
    }

    /// <summary>4 小时 K 走 cTrader H4。</summary>
    public static bool PreferCtradeH4(IndexMarketPeriodKind kind) => kind == IndexMarketPeriodKind.Min240;

    /// <summary>
    /// Only Min240 gets an explicit timeframe string; every other kind gets null.
    /// </summary>
    public static string? ResolveMinuteApiTf(IndexMarketPeriodKind kind) =>
        PreferCtradeH4(kind) ? "H4" : null;

    /// <summary>
    /// Thresholds are tested from the largest bucket down, so the first match wins: a bucket of 240
    /// or more gives 120 days, 30 or more gives 14, 5 or more gives 180, and below 5 gives 1.
    /// </summary>
    public static int ResolveMinuteLookbackDays(IndexMarketPeriodKind kind)
    {
        var bucket = IndexMarketPeriodCatalog.GetMinuteBucket(kind);
        if (bucket >= 240)
        {
            return 120;
        }

        if (bucket >= 30)
        {
            return 14;
        }

        if (bucket >= 5)
        {
            return 180;
        }

        return 1;
    }

    public static bool NeedsLongerMinuteLookback(
        IndexMarketPeriodKind from,
        IndexMarketPeriodKind to)
    {
        // True only when the target needs strictly more days than the source. A bucket of 30 (14
        // days) to a bucket of 5 (180 days) gives true; equal counts give false.
        return ResolveMinuteLookbackDays(to) > ResolveMinuteLookbackDays(from);
    }

    /// <summary>切 TF 首次拉取天数。</summary>
    public static int ResolveMinuteFirstPaintDays(IndexMarketPeriodKind kind)
    {
        // Uses the same thresholds as ResolveMinuteLookbackDays with smaller counts: 240 or more
        // gives 60, 30 or more gives 3, 5 or more gives 14, else 1.
        var bucket = IndexMarketPeriodCatalog.GetMinuteBucket(kind);
        if (bucket >= 240)
        {
            return 60;
        }

        if (bucket >= 30)
        {
            return 3;
        }

        if (bucket >= 5)
        {
            return 14;
        }

        return 1;
    }

    /// <summary>1 分及以下与 H4：上屏只取尾部若干根，减轻整段 Bars 替换压力。</summary>
    public static bool ShouldTrimFirstPaintBars(IndexMarketPeriodKind kind) =>
        IndexMarketPeriodCatalog.GetMinuteBucket(kind) <= 1 || PreferCtradeH4(kind);

    /// <summary>
    /// True when the first paint loads fewer days than the full lookback: 60 vs 120, 3 vs 14 and 14
    /// vs 180. Below a bucket of 5 both are 1, so the result is false.
    /// </summary>
    public static bool NeedsMinuteLookbackExtend(IndexMarketPeriodKind kind) =>
        ResolveMinuteLookbackDays(kind) > ResolveMinuteFirstPaintDays(kind);
}
