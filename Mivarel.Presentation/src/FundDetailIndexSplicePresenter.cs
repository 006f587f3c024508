/*
 * Turns index daily bars into dated close-price points and appends them to a list the caller owns,
 * keeping only trade dates inside an inclusive yyyymmdd integer range. Bars are appended in the
 * order given, with no sorting or de-duplication. TryParseMarketTradeDate reuses the same integer
 * date form before falling back to general date parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mivarel.Application.AppNode;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>将标的指数收盘价日 K 按日期区间拼接为走势点。</summary>
public static class FundDetailIndexSplicePresenter
{
    public static void AppendIndexSplicePoints(
        IEnumerable<MarketDailyBar> bars,
        int fromDate,
        int toDate,
        List<(DateTime Date, double Nav)> points)
    {
        foreach (var b in bars)
        {
            var td = IndexDailyCacheMerger.ToYmdInt(b.TradeDate);
            if (td <= 0)
            {
                continue;
            }

            // A fromDate of zero or less means there is no lower bound.
            if (fromDate > 0 && td < fromDate)
            {
                continue;
            }

            // A toDate of int.MaxValue means there is no upper bound.
            if (toDate < int.MaxValue && td > toDate)
            {
                continue;
            }

            // The integer date goes back to yyyy-MM-dd text so it can be parsed exactly; bars
            // whose close fails the trend presenter's near-zero validity check are skipped as
            // well.
            if (!DateTime.TryParseExact(
                    IndexDailyCacheMerger.FromYmdInt(td),
                    "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var day)
                || FundDetailTrendScalarPresenter.IsInvalidPrice(b.Close, FundDetailTrendScalarPresenter.NearZeroEpsilon))
            {
                continue;
            }

            points.Add((day.Date, b.Close));
        }
    }

    /// <summary>优先按 <see cref="IndexDailyCacheMerger.ToYmdInt"/> 识别市场日历串，否则按固定区域格式解析。</summary>
    public static bool TryParseMarketTradeDate(string? text, out DateTime date)
    {
        date = default;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        var ymdInt = IndexDailyCacheMerger.ToYmdInt(text);
        if (ymdInt > 0)
        {
            return DateTime.TryParseExact(
                IndexDailyCacheMerger.FromYmdInt(ymdInt),
                "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out date);
        }

        // Reached only when the text is not in a form the merger recognises; a value parsed here
        // is assumed to be local time.
        return DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date);
    }
}
