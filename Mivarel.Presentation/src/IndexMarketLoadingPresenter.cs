/*
 * Supplies the index-market chart's loading, empty, login and failure texts.
 * IndexMarketLoadingCopyPresenter fetches each text from UiMessages by key with a Chinese
 * fallback, and it does so on every property read. IndexMarketLoadingPresenter re-exposes those
 * texts and adds the decisions the shell calls: which loading hint suits a period, which overlay
 * suits a login, failure or empty state, and how to build failure messages from a trimmed detail
 * with an optional retry suffix.
 */
using System;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>全部走 <see cref="UiMessages"/>，支持 ui-hints.json 更换提示措辞。</summary>
public static class IndexMarketLoadingCopyPresenter
{
    public static string MarketApiAuthRequired =>
        UiMessages.Get("IdxLoadingMarketApiAuthRequired", "未登录：无法请求 /market/*");

    public static string LocalDailyDeltaFailedPrefix =>
        UiMessages.Get("IdxLoadingLocalDailyDeltaFailedPrefix", "本地日K已显示；增量更新失败：");

    /// <summary>场内 MIVAREL/股票 /chart 返回 401 时的忙态/Status（与 <see cref="AuthRequired"/> 区分，避免误导用户重新登录）。</summary>
    public static string ListedChartAuthRequired =>
        UiMessages.Get("IdxLoadingListedChartAuthRequired", "场内 Chart 需登录行情");

    public static string AuthRequired =>
        UiMessages.Get("IdxLoadingAuthRequired", "请先登录后再查看指数行情");

    public static string ChartLoadFailed =>
        UiMessages.Get("IdxLoadingChartLoadFailed", "Chart 加载失败");

    public static string OlderHistoryLoadFailedPrefix =>
        UiMessages.Get("IdxLoadingOlderHistoryLoadFailedPrefix", "更早历史加载失败：");

    public static string DefaultLoading =>
        UiMessages.Get("IdxLoadingDefaultLoading", "正在加载指数行情…");

    public static string LoadFailed =>
        UiMessages.Get("IdxLoadingLoadFailed", "指数行情加载失败");

    public static string MinuteLoading =>
        UiMessages.Get("IdxLoadingMinuteLoading", "正在加载分钟K…");

    public static string IntradayLoading =>
        UiMessages.Get("IdxLoadingIntradayLoading", "正在加载分时…");

    public static string DailyLoading =>
        UiMessages.Get("IdxLoadingDailyLoading", "正在加载日K…");

    public static string DailyEmpty =>
        UiMessages.Get("IdxLoadingDailyEmpty", "暂无日K数据");

    public static string RetryTapSuffix =>
        UiMessages.Get("IdxLoadingRetryTapSuffix", "（点此重试）");

    public static string Refreshing =>
        UiMessages.Get("IdxLoadingRefreshing", "刷新中…");

    public static string LoadFailedShort =>
        UiMessages.Get("IdxLoadingLoadFailedShort", "加载失败");

    public static string RetryAction =>
        UiMessages.Get("IdxLoadingRetryAction", "重试");

    public static string MinuteEmptyRedis32Diag =>
        UiMessages.Get("IdxLoadingMinuteEmptyRedis32Diag", "Redis32 当日分时应有数据（空=异常，请核交易日/写入）");
}

/// <summary>供壳层使用的加载/空态/失败文案（逻辑在 Presentation，可单测）。已接 <see cref="UiMessages"/>。</summary>
public static class IndexMarketLoadingPresenter
{
    public static string DefaultLoading => IndexMarketLoadingCopyPresenter.DefaultLoading;
    public static string IntradayLoading => IndexMarketLoadingCopyPresenter.IntradayLoading;
    public static string MinuteLoading => IndexMarketLoadingCopyPresenter.MinuteLoading;
    public static string DailyLoading => IndexMarketLoadingCopyPresenter.DailyLoading;
    public static string AuthRequired => IndexMarketLoadingCopyPresenter.AuthRequired;
    public static string LoadFailed => IndexMarketLoadingCopyPresenter.LoadFailed;
    public static string DailyEmpty => IndexMarketLoadingCopyPresenter.DailyEmpty;
    public static string Refreshing => IndexMarketLoadingCopyPresenter.Refreshing;
    public static string LoadFailedShort => IndexMarketLoadingCopyPresenter.LoadFailedShort;
    public static string RetryTapSuffix => IndexMarketLoadingCopyPresenter.RetryTapSuffix;
    public static string ChartLoadFailed => IndexMarketLoadingCopyPresenter.ChartLoadFailed;
    public static string ListedChartAuthRequired => IndexMarketLoadingCopyPresenter.ListedChartAuthRequired;
    public static string MarketApiAuthRequired => IndexMarketLoadingCopyPresenter.MarketApiAuthRequired;
    public static string LocalDailyDeltaFailedPrefix => IndexMarketLoadingCopyPresenter.LocalDailyDeltaFailedPrefix;
    public static string OlderHistoryLoadFailedPrefix => IndexMarketLoadingCopyPresenter.OlderHistoryLoadFailedPrefix;

    /// <summary>
    /// The checks run in order, so an intraday line wins even if the catalog also gives it a minute
    /// bucket. Any positive bucket gives the minute hint, and every other period, including a
    /// bucket of zero or below, gets the daily hint.
    /// </summary>
    public static string ResolveLoadingHint(IndexMarketPeriodKind periodKind)
    {
        if (IndexMarketPeriodCatalog.IsIntradayLine(periodKind))
            return IntradayLoading;
        if (IndexMarketPeriodCatalog.GetMinuteBucket(periodKind) > 0)
            return MinuteLoading;
        return DailyLoading;
    }

    /// <summary>
    /// The order of priority is login, then failure, then emptiness, so a logged-out user sees
    /// AuthRequired even when failed is true. Null means data is present and no overlay is shown.
    /// For empty data, Intraday and any MinuteSource period keep showing the minute loading text,
    /// while other families report DailyEmpty.
    /// </summary>
    public static string? ResolveOverlayText(bool loggedIn, bool failed, bool isEmpty, IndexMarketPeriodKind periodKind)
    {
        if (!loggedIn)
            return AuthRequired;
        if (failed)
            return LoadFailed;
        if (isEmpty)
        {
            if (periodKind == IndexMarketPeriodKind.Intraday)
                return MinuteLoading;
            return IndexMarketPeriodCatalog.GetDataFamily(periodKind) switch
            {
                IndexMarketPeriodDataFamily.MinuteSource => MinuteLoading,
                _ => DailyEmpty
            };
        }

        return null;
    }

    /// <summary>
    /// Compares ordinally against the current AuthRequired and LoadFailed texts, so a hint built by
    /// FormatFailedHint (the short text or one with the retry suffix) does not match.
    /// </summary>
    public static bool IsAuthOrErrorHint(string? hint) =>
        string.Equals(hint, AuthRequired, StringComparison.Ordinal) ||
        string.Equals(hint, LoadFailed, StringComparison.Ordinal);

    /// <summary>
    /// A null detail leaves just the prefix, and surrounding whitespace is trimmed, so "  timeout
    /// \n" becomes the prefix followed by "timeout".
    /// </summary>
    public static string FormatLocalDailyDeltaFailed(string detail) =>
        LocalDailyDeltaFailedPrefix + (detail?.Trim() ?? string.Empty);

    public static string FormatOlderHistoryLoadFailed(string detail) =>
        OlderHistoryLoadFailedPrefix + (detail?.Trim() ?? string.Empty);

    /// <summary>
    /// Unlike the two methods above, this prefix is a fixed literal and is not looked up through
    /// UiMessages.
    /// </summary>
    public static string FormatMinuteHistoryExtendFailed(string detail) =>
        "分钟历史补齐失败：" + (detail?.Trim() ?? string.Empty);

    /// <summary>
    /// A null, empty or whitespace-only message falls back to LoadFailedShort. With offerRetry,
    /// RetryTapSuffix is appended directly, so " 网络错误 " becomes "网络错误（点此重试）" under the fallback
    /// wording.
    /// </summary>
    public static string FormatFailedHint(string? message, bool offerRetry)
    {
        var text = string.IsNullOrWhiteSpace(message)
            ? LoadFailedShort
            : message.Trim();
        if (!offerRetry)
            return text;
        return text + RetryTapSuffix;
    }
}
