/*
 * Finds the most recent closed trading day of the Shanghai index as a yyyymmdd integer. It first
 * fetches market state with a token from the supplied callback, so that an unsettled current trade
 * day can be excluded. It then picks the latest bar from the local index cache. If the cache gives
 * nothing usable and a token exists, it requests a short window of index daily bars and picks from
 * those. Remote failures are swallowed, and null means no day was found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Mivarel.Application.AppNode;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>
/// 推导“上证指数（1A0001）最近已结算交易日”的公共逻辑，供全市场和全指分时/均线选择共用。
/// </summary>
public static class MarketTradingDayResolver
{
    public const string ShanghaiIndexCode = "1A0001";

    /// <summary>
    /// 优先读本地缓存；缺失时按“市场状态 -> 上证指数日线”兜底，确保两个分时首次打开都能尽快拿到可用交易日。
    /// </summary>
    public static async Task<int?> ResolveLatestClosedShanghaiDayYyyymmddAsync(
        IIndexDailyCacheStore indexDailyCacheStore,
        IAppNodeApiClient appNodeApiClient,
        Func<CancellationToken, Task<string>> resolveAccessTokenAsync,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(indexDailyCacheStore);
        ArgumentNullException.ThrowIfNull(appNodeApiClient);
        ArgumentNullException.ThrowIfNull(resolveAccessTokenAsync);

        // These are declared outside the try so that the later network fallback can reuse the
        // token and market state even when the state call failed.
        string? currentTradeday = null;
        MarketStateSnapshot? marketState = null;
        string? accessToken = null;

        try
        {
            accessToken = await resolveAccessTokenAsync(cancellationToken).ConfigureAwait(false);
            if (!string.IsNullOrWhiteSpace(accessToken))
            {
                marketState = await appNodeApiClient.GetMarketStateAsync(accessToken, cancellationToken).ConfigureAwait(false);
                // The current trade day is excluded only when the market reports it as unsettled;
                // once settled, that day's own bar is a valid answer.
                if (!marketState.DailySettled && !string.IsNullOrWhiteSpace(marketState.TradeDay))
                {
                    currentTradeday = marketState.TradeDay.Trim();
                }
            }
        }
        catch
        {
            // 只有确认当前交易日尚未结算时才需要回退上一交易日；状态查询失败不阻断缓存命中。
        }

        if (indexDailyCacheStore.TryLoad(ShanghaiIndexCode, out IReadOnlyList<MarketDailyBar> indexBars)
            && indexBars.Count > 0)
        {
            var cachedDay = TryPickLatestClosedDayYmd(indexBars, currentTradeday);
            // The pattern rejects null as well as values not above 19000101, and either case falls
            // through to the network fallback.
            if (cachedDay is > 19000101)
            {
                return cachedDay;
            }
        }

        if (string.IsNullOrWhiteSpace(accessToken))
        {
            return null;
        }

        try
        {
            // The anchor is the market's trade day when known, otherwise today's local date.
            var anchorText = string.IsNullOrWhiteSpace(marketState?.TradeDay)
                ? DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : marketState!.TradeDay.Trim();
            var start = anchorText;
            // If the anchor does not parse, start stays equal to end and only the anchor day
            // itself is requested.
            if (DateTime.TryParse(anchorText, CultureInfo.InvariantCulture, DateTimeStyles.None, out var anchorData))
            {
                start = anchorData.AddDays(-15).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            var end = anchorText;
            var indexDaily = await appNodeApiClient
                .GetMarketDailyAsync(accessToken, ShanghaiIndexCode, start, end, sinceVersion: 0, cancellationToken: cancellationToken, assetType: "index")
                .ConfigureAwait(false);
            // The code filter drops any rows for other securities in the response.
            var indexRows = indexDaily.Items
                .Where(item => string.Equals(item.Code, ShanghaiIndexCode, StringComparison.OrdinalIgnoreCase))
                .ToArray();
            return TryPickLatestClosedDayYmd(indexRows, currentTradeday);
        }
        catch
        {
            // 上证指数日线兜底只影响闭市工作日的即时可展示性，不应阻断主界面启动。
        }

        return null;
    }

    public static int? TryPickLatestClosedDayYmd(IEnumerable<MarketDailyBar> bars, string? excludeTradeDay)
    {
        // Bars with a non-positive close count as unusable. Ordinal descending order matches
        // chronological order only for fixed-width, year-first date text.
        var lastDayRow = bars
            .Where(bar => bar.Close > 0)
            .Where(bar => !string.IsNullOrWhiteSpace(bar.TradeDate))
            .Where(bar => string.IsNullOrWhiteSpace(excludeTradeDay)
                          || !string.Equals(bar.TradeDate.Trim(), excludeTradeDay, StringComparison.Ordinal))
            .OrderByDescending(bar => bar.TradeDate, StringComparer.Ordinal)
            .FirstOrDefault();

        if (lastDayRow is null)
        {
            return null;
        }

        return TryParseTradeDateYmd(lastDayRow.TradeDate.Trim());
    }

    public static int? TryParseTradeDateYmd(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        var trimmed = text.Trim();
        // The first ten characters are tried as a date, so date-plus-time text still yields
        // Year*10000+Month*100+Day.
        if (trimmed.Length >= 10
            && DateTime.TryParse(trimmed[..10], CultureInfo.InvariantCulture, DateTimeStyles.None, out var datePart))
        {
            return datePart.Year * 10000 + datePart.Month * 100 + datePart.Day;
        }

        // Otherwise dashes are stripped and the rest must be plain digits. NumberStyles.None
        // rejects signs and spaces, and values below 19000101 become null.
        var digits = trimmed.Replace("-", string.Empty, StringComparison.Ordinal);
        return int.TryParse(
            digits,
            NumberStyles.None,
            CultureInfo.InvariantCulture,
            out var yyyymmdd) && yyyymmdd >= 19000101
            ? yyyymmdd
            : null;
    }
}
