/*
 * Chooses the status text shown over or above a fund detail trend chart, taking every string from
 * FundDetailEmptyCopyPresenter so both areas share wording. ResolveOverlayText picks an overlay
 * message from the load flags, the active tab and the number of plotted points. It hands the empty
 * GuZhi case to ResolveGuZhiOverlayText. ResolveGuZhiChartBanner gives text for a banner above a
 * drawn curve, and unlike the overlay path it returns null for a missing meta or an unknown
 * status. A null result means no overlay or banner is shown.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailTrendEmptyStatePresenter
{
    /// <summary>净值历史无记录（与估值区文案一致）</summary>
    public static string HistoryNoData => FundDetailEmptyCopyPresenter.HistoryNoData;

    /// <summary>估值无记录（与估值区文案一致）</summary>
    public static string GuZhiNoData => FundDetailEmptyCopyPresenter.GuZhiNoData;

    /// <summary>无当日估值记录（与估值区文案一致）</summary>
    public static string GuZhiNoToday => FundDetailEmptyCopyPresenter.GuZhiNoToday;

    /// <summary>当日未出估值（与 not_valued 数据库语义对齐）</summary>
    public static string GuZhiNotValued => FundDetailEmptyCopyPresenter.GuZhiNotValued;

    /// <summary>历史净值加载失败（请重试）</summary>
    public static string HistoryLoadFailed => FundDetailEmptyCopyPresenter.HistoryLoadFailed;

    /// <summary>估值加载失败（請重試）</summary>
    public static string GuZhiLoadFailed => FundDetailEmptyCopyPresenter.GuZhiLoadFailed;

    public static string HistoryLoading => FundDetailEmptyCopyPresenter.HistoryLoading;
    public static string GuZhiLoading => FundDetailEmptyCopyPresenter.GuZhiLoading;
    public static string GuZhiAuthRequired => FundDetailEmptyCopyPresenter.GuZhiAuthRequired;

    /// <summary>
    /// Uses an ordinal match against only the two loading strings, so a caller can tell a passing
    /// loading hint from a final empty or failed message. Any other text, including null, gives
    /// false.
    /// </summary>
    public static bool IsLoadingHint(string text) =>
        string.Equals(text, HistoryLoading, StringComparison.Ordinal)
        || string.Equals(text, GuZhiLoading, StringComparison.Ordinal);

    public static string? ResolveOverlayText(
        FundDetailTrendViewTab tab,
        bool historyEmpty,
        bool historyFailed,
        bool guzhiEmpty,
        bool guzhiFailed,
        bool guzhiAuthRequired,
        bool hasFundCode,
        int pointCount,
        bool guzhiSeriesReady = false,
        FundGuZhiDisplayMeta? guzhiDisplayMeta = null)
    {
        // On the GuZhi tab the checks run in priority order: auth required, then empty, then
        // failed. A ready series with at least two points hides the overlay; otherwise a fund code
        // means the data is still loading.
        if (tab == FundDetailTrendViewTab.GuZhiTrend)
        {
            if (guzhiAuthRequired)
                return GuZhiAuthRequired;

            if (guzhiEmpty)
                return ResolveGuZhiOverlayText(guzhiDisplayMeta);

            if (guzhiFailed)
                return GuZhiLoadFailed;

            if (guzhiSeriesReady && pointCount >= 2)
                return null;

            return hasFundCode ? GuZhiLoading : null;
        }

        // On the other tabs, two or more points already form a drawable line, so there is no
        // overlay whatever the flags say.
        if (pointCount >= 2)
            return null;

        // Only the history tab has empty, failed and loading text; any other tab gets null.
        if (tab != FundDetailTrendViewTab.HistoryTrend)
            return null;

        if (historyEmpty)
            return HistoryNoData;

        if (historyFailed)
            return HistoryLoadFailed;

        // With no fund code nothing is being loaded, so the result is null rather than a loading
        // hint.
        return hasFundCode ? HistoryLoading : null;
    }

    /// <summary>
    /// 优先使用 guzhi_display_* / not_open；否则按 display_status 兜底。
    /// </summary>
    public static string ResolveGuZhiOverlayText(FundGuZhiDisplayMeta? displayMeta)
    {
        if (displayMeta is null)
            return GuZhiNoData;

        // A non-blank hint wins over the status. A subhint is added in full-width parentheses,
        // e.g. hint "A" with subhint "B" gives "A（B）".
        if (!string.IsNullOrWhiteSpace(displayMeta.DisplayHint))
        {
            return string.IsNullOrWhiteSpace(displayMeta.DisplaySubhint)
                ? displayMeta.DisplayHint.Trim()
                : $"{displayMeta.DisplayHint.Trim()}（{displayMeta.DisplaySubhint!.Trim()}）";
        }

        // Statuses not listed here, including null, show the generic no-data text.
        return displayMeta.DisplayStatus switch
        {
            "not_valued" => GuZhiNotValued,
            "no_today" => GuZhiNoToday,
            _ => GuZhiNoData
        };
    }

    /// <summary>
    /// 有曲线时不遮挡，使用顶部横幅；无曲线时仍用空状态遮罩。
    /// </summary>
    public static string? ResolveGuZhiChartBanner(FundGuZhiDisplayMeta? displayMeta)
    {
        // With no status there is nothing to show above a drawn curve, so there is no banner even
        // when a hint is set.
        if (displayMeta is null || string.IsNullOrWhiteSpace(displayMeta.DisplayStatus))
            return null;

        // A live valuation for today needs no banner.
        if (displayMeta.DisplayStatus == "live_today")
            return null;

        if (!string.IsNullOrWhiteSpace(displayMeta.DisplayHint))
        {
            return string.IsNullOrWhiteSpace(displayMeta.DisplaySubhint)
                ? displayMeta.DisplayHint.Trim()
                : $"{displayMeta.DisplayHint.Trim()}（{displayMeta.DisplaySubhint!.Trim()}）";
        }

        // reference_only and nav_sparse share the no-today text here, while the overlay path would
        // show no-data for them; any other status gives no banner.
        return displayMeta.DisplayStatus switch
        {
            "reference_only" => GuZhiNoToday,
            "nav_sparse" => GuZhiNoToday,
            "no_today" => GuZhiNoToday,
            "not_valued" => GuZhiNotValued,
            _ => null
        };
    }
}
