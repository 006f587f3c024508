/*
 * Decides whether and how the detail bottom-info panel appears for the current trend tab, and how
 * tall it is. ResolveMode maps the tab and a hide flag to a chrome mode. The Show* predicates
 * combine that mode with the user's hide choice. ResolveGuZhiBottomHeight adds fixed chrome
 * heights to per-row heights for the capped holdings count, then clamps the sum to a range taken
 * from the host height.
 */
using System;
using Mivarel.Application;

namespace Mivarel.Presentation;

public static class FundDetailBottomInfoViewTabPresenter
{
    /// <summary>估值趋势底部持仓最多展示行数。</summary>
    public const int MaxGuZhiHoldingRows = 10;
    public const double GuZhiBottomMaxHeight = 480;
    public const double GuZhiBottomHostFraction = 0.48;
    public const double GuZhiBottomMinHeight = 120;
    public const double GuZhiBottomGripChrome = 17;
    public const double GuZhiBottomTabStripHeight = 36;
    public const double GuZhiBottomTableHeaderChrome = 28;
    public const double GuZhiBottomRowHeight = 24;
    public const double GuZhiBottomPad = 12;

    /// <summary>
    /// Only HistoryNav and GuZhiTrend give a visible mode; any other tab gives Hidden. The guarded
    /// GuZhiTrend arm must come before the unguarded one, or hideGuZhiBottom would never take
    /// effect.
    /// </summary>
    public static FundDetailBottomInfoChromeMode ResolveMode(
        FundDetailTrendViewTab viewTab,
        bool hideGuZhiBottom = false) =>
        viewTab switch
        {
            FundDetailTrendViewTab.HistoryNav => FundDetailBottomInfoChromeMode.FullTabs,
            FundDetailTrendViewTab.GuZhiTrend when hideGuZhiBottom =>
                FundDetailBottomInfoChromeMode.GuZhiHiddenFullStrip,
            FundDetailTrendViewTab.GuZhiTrend => FundDetailBottomInfoChromeMode.GuZhiHoldingsOnly,
            _ => FundDetailBottomInfoChromeMode.Hidden
        };

    /// <summary>
    /// The user's hide flag overrides every mode. The tab-strip and rail checks below both start
    /// from this result.
    /// </summary>
    public static bool ShowBottomFrame(FundDetailBottomInfoChromeMode mode, bool userHideBottomInfo) =>
        !userHideBottomInfo
        && mode != FundDetailBottomInfoChromeMode.Hidden;

    public static bool ShowOtherInfoTabStrip(FundDetailBottomInfoChromeMode mode, bool userHideBottomInfo) =>
        ShowBottomFrame(mode, userHideBottomInfo)
        && mode == FundDetailBottomInfoChromeMode.FullTabs;

    /// <summary>估值趋势仅持仓模式下强制使用持仓 tab。</summary>
    public static bool ShouldForceHoldingsTab(FundDetailBottomInfoChromeMode mode) =>
        mode == FundDetailBottomInfoChromeMode.GuZhiHoldingsOnly;

    /// <summary>
    /// Uses the same condition as ShowOtherInfoTabStrip, so the rail and the strip always appear
    /// together.
    /// </summary>
    public static bool ShowOtherInfoVerticalRail(FundDetailBottomInfoChromeMode mode, bool userHideBottomInfo) =>
        ShowBottomFrame(mode, userHideBottomInfo)
        && mode == FundDetailBottomInfoChromeMode.FullTabs;

    /// <summary>
    /// Clamps the count to 0..MaxGuZhiHoldingRows. For example, -3 gives 0, 7 gives 7 and 25 gives
    /// 10.
    /// </summary>
    public static int CapGuZhiHoldingRowCount(int rawRowCount)
    {
        if (rawRowCount <= 0)
        {
            return 0;
        }

        if (rawRowCount <= MaxGuZhiHoldingRows)
        {
            return rawRowCount;
        }

        return MaxGuZhiHoldingRows;
    }

    /// <param name="rawRowCount">已展示持仓行数（会先截断为 ≤<see cref="MaxGuZhiHoldingRows"/>）。</param>
    /// <param name="hostHeight">宿主可用高度；≤1 时按最大高度处理。</param>
    /// <param name="showTabStrip">底部保留与其他信息类似的 tab。</param>
    public static double ResolveGuZhiBottomHeight(int rawRowCount, double hostHeight, bool showTabStrip = false)
    {
        var n = CapGuZhiHoldingRowCount(rawRowCount);
        // Example: 3 rows without the strip give 17 + 28 + 3*24 + 12 = 129. With the strip the
        // height is 165.
        var want = GuZhiBottomGripChrome
            + (showTabStrip ? GuZhiBottomTabStripHeight : 0)
            + GuZhiBottomTableHeaderChrome
            + n * GuZhiBottomRowHeight
            + GuZhiBottomPad;
        // A host height of 1 or less is treated as unknown and falls back to the maximum height. A
        // host of 600 gives 600 * 0.48 = 288.
        var proportionCap = hostHeight > 1 ? hostHeight * GuZhiBottomHostFraction : GuZhiBottomMaxHeight;
        // The cap always lies within 120..480. A host of 200 gives 96, which is raised to 120; a
        // host of 1200 gives 576, which is cut to 480.
        var cap = Math.Min(GuZhiBottomMaxHeight, Math.Max(GuZhiBottomMinHeight, proportionCap));
        var lo = GuZhiBottomMinHeight;
        if (want < lo)
        {
            want = lo;
        }

        // The minimum is applied before the cap, and the cap is at least 120, so the result stays
        // within 120..cap. Example: 0 rows give want 57, which is raised to 120.
        return want > cap ? cap : want;
    }
}
