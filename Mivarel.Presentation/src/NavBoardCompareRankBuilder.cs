/*
 * Turns a list of per-fund return snapshots into display texts for a comparison board: formatted
 * period returns plus "order/count" rank strings, computed both within each investment-type group
 * and across the whole list. BuildPayloads converts the seeds into mutable RankCandidate objects
 * and fills each candidate's TypeRanks and AllRanks dictionaries one period at a time. Only after
 * that does it format them through ToPayload, so ranks must be assigned before payloads are built.
 * IsEligible decides whether a fund takes part in a period's ranking: for most periods a non-null
 * value is enough, while the daily period also checks trade dates and a size bound. The isMoney
 * flag switches the daily metric and the number format used for every return text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 按投资类型与全市场为各基金计算对照区间涨幅及排名文本。
/// </summary>
public static class NavBoardCompareRankBuilder
{
    /// <summary>
    /// Input row for one fund. Every period value is nullable, and a null keeps the fund out of
    /// that period's ranking and renders as "---". TradeDateYmd and PrevTradeDateYmd are integers
    /// compared numerically with each other and with 19000101.
    /// </summary>
    public sealed record HistoryAsOfCompareSeed(
        string FundCode,
        string FundName,
        string InvestType,
        string InvestStyle,
        int TradeDateYmd,
        int? PrevTradeDateYmd,
        decimal? DayRisePercent,
        decimal? DayRiseValue,
        bool IsDayCompareSortable,
        decimal? WeekValue,
        decimal? MonthValue,
        decimal? QuarterValue,
        decimal? HalfYearValue,
        decimal? YearValue,
        decimal? ThisYearValue,
        decimal? TwoYearValue,
        decimal? ThreeYearValue,
        decimal? FiveYearValue,
        decimal? SinceInceptionValue,
        decimal? MoneyDayMetric,
        decimal? MoneySortMetric);

    /// <summary>
    /// Working copy of one seed plus the ranks found for it. AssignTypeRanks and AssignAllRanks
    /// write the two dictionaries, and ToPayload reads them.
    /// </summary>
    private sealed class RankCandidate
    {
        public string FundCode { get; init; } = string.Empty;
        /// <summary>
        /// Trimmed InvestType, or NavBoardCopyPresenter.Unclassified when blank. Grouping uses
        /// ordinal comparison, so type names differing only in case form separate groups.
        /// </summary>
        public string MainTypeGroup { get; init; } = string.Empty;
        public int TradeDateYmd { get; init; }
        public int? PrevTradeDateYmd { get; init; }
        public decimal? DayRisePercent { get; init; }
        public decimal? DayRiseValue { get; init; }
        public bool IsDayCompareSortable { get; init; }
        public decimal? MoneyDayMetric { get; init; }
        public decimal? MoneySortMetric { get; init; }
        public decimal? WeekValue { get; init; }
        public decimal? MonthValue { get; init; }
        public decimal? QuarterValue { get; init; }
        public decimal? HalfYearValue { get; init; }
        public decimal? YearValue { get; init; }
        public decimal? ThisYearValue { get; init; }
        public decimal? TwoYearValue { get; init; }
        public decimal? ThreeYearValue { get; init; }
        public decimal? FiveYearValue { get; init; }
        public decimal? SinceInceptionValue { get; init; }
        /// <summary>
        /// Keyed by period. A missing key means the candidate was not eligible within its type
        /// group for that period, and FormatRank then shows "---".
        /// </summary>
        public Dictionary<ComparePeriod, RankValue> TypeRanks { get; } = new();
        /// <summary>
        /// Same as TypeRanks, but for the ranking across all candidates regardless of type group.
        /// </summary>
        public Dictionary<ComparePeriod, RankValue> AllRanks { get; } = new();
    }

    /// <summary>
    /// Order is the 1-based position after the descending sort, and Count is the size of the
    /// eligible pool. For example, second of five eligible funds gives (2, 5), shown as "2/5".
    /// </summary>
    private readonly record struct RankValue(int Order, int Count);

    /// <summary>
    /// Each member gets one ranking pass per pool. Day takes its metric and eligibility test from
    /// isMoney, while every other member maps to one value field in MetricSelector.
    /// </summary>
    private enum ComparePeriod
    {
        Day,
        Week,
        Month,
        Quarter,
        HalfYear,
        Year,
        ThisYear,
        TwoYear,
        ThreeYear,
        FiveYear,
        SinceInception
    }

    /// <summary>
    /// 日期参与排名条件：可排序、交易日为最新、前一交易日与多数一致且 |涨跌幅| 不超过 20；货币型按排序指标参与。
    /// </summary>
    public static Dictionary<string, BoardCompareApplyPayload> BuildPayloads(
        IReadOnlyList<HistoryAsOfCompareSeed> seeds,
        bool isMoney)
    {
        ArgumentNullException.ThrowIfNull(seeds);
        // An empty input returns an empty dictionary with the same case-insensitive comparer as a
        // filled result.
        if (seeds.Count == 0)
        {
            return new Dictionary<string, BoardCompareApplyPayload>(StringComparer.OrdinalIgnoreCase);
        }

        // Taken over all seeds, including those with blank fund codes that are dropped just below.
        var latestTradeDate = seeds.Max(s => s.TradeDateYmd);
        var majorityPrev = ResolveMajorityPrev(seeds, latestTradeDate);
        // Seeds whose FundCode is blank or whitespace are dropped here and appear in no ranking
        // and no result entry.
        var candidates = seeds
            .Where(s => !string.IsNullOrWhiteSpace(s.FundCode))
            .Select(s => ToCandidate(s, isMoney))
            .ToList();

        // Ranking inside each group makes Count the number of eligible funds of that type. Only
        // the Day pass receives the date context; the other periods use the defaults, which
        // IsEligible ignores for them.
        foreach (var group in candidates.GroupBy(c => c.MainTypeGroup, StringComparer.Ordinal))
        {
            AssignTypeRanks(group, ComparePeriod.Day, MetricSelector(ComparePeriod.Day, isMoney), latestTradeDate, majorityPrev, isMoney);
            AssignTypeRanks(group, ComparePeriod.Week, MetricSelector(ComparePeriod.Week, isMoney));
            AssignTypeRanks(group, ComparePeriod.Month, MetricSelector(ComparePeriod.Month, isMoney));
            AssignTypeRanks(group, ComparePeriod.Quarter, MetricSelector(ComparePeriod.Quarter, isMoney));
            AssignTypeRanks(group, ComparePeriod.HalfYear, MetricSelector(ComparePeriod.HalfYear, isMoney));
            AssignTypeRanks(group, ComparePeriod.Year, MetricSelector(ComparePeriod.Year, isMoney));
            AssignTypeRanks(group, ComparePeriod.ThisYear, MetricSelector(ComparePeriod.ThisYear, isMoney));
            AssignTypeRanks(group, ComparePeriod.TwoYear, MetricSelector(ComparePeriod.TwoYear, isMoney));
            AssignTypeRanks(group, ComparePeriod.ThreeYear, MetricSelector(ComparePeriod.ThreeYear, isMoney));
            AssignTypeRanks(group, ComparePeriod.FiveYear, MetricSelector(ComparePeriod.FiveYear, isMoney));
            AssignTypeRanks(group, ComparePeriod.SinceInception, MetricSelector(ComparePeriod.SinceInception, isMoney));
        }

        // Ranks over the whole candidate list regardless of group, so a fund usually carries both
        // a type rank and an overall rank per period.
        AssignAllRanks(candidates, ComparePeriod.Day, MetricSelector(ComparePeriod.Day, isMoney), latestTradeDate, majorityPrev, isMoney);
        AssignAllRanks(candidates, ComparePeriod.Week, MetricSelector(ComparePeriod.Week, isMoney));
        AssignAllRanks(candidates, ComparePeriod.Month, MetricSelector(ComparePeriod.Month, isMoney));
        AssignAllRanks(candidates, ComparePeriod.Quarter, MetricSelector(ComparePeriod.Quarter, isMoney));
        AssignAllRanks(candidates, ComparePeriod.HalfYear, MetricSelector(ComparePeriod.HalfYear, isMoney));
        AssignAllRanks(candidates, ComparePeriod.Year, MetricSelector(ComparePeriod.Year, isMoney));
        AssignAllRanks(candidates, ComparePeriod.ThisYear, MetricSelector(ComparePeriod.ThisYear, isMoney));
        AssignAllRanks(candidates, ComparePeriod.TwoYear, MetricSelector(ComparePeriod.TwoYear, isMoney));
        AssignAllRanks(candidates, ComparePeriod.ThreeYear, MetricSelector(ComparePeriod.ThreeYear, isMoney));
        AssignAllRanks(candidates, ComparePeriod.FiveYear, MetricSelector(ComparePeriod.FiveYear, isMoney));
        AssignAllRanks(candidates, ComparePeriod.SinceInception, MetricSelector(ComparePeriod.SinceInception, isMoney));

        // Keys are the trimmed fund codes compared case-insensitively. If two candidates share a
        // code ignoring case, the later one in seed order replaces the earlier here, although both
        // took part in the rankings.
        var result = new Dictionary<string, BoardCompareApplyPayload>(StringComparer.OrdinalIgnoreCase);
        foreach (var candidate in candidates)
        {
            result[candidate.FundCode] = ToPayload(candidate, isMoney, latestTradeDate, majorityPrev);
        }
        return result;
    }

    /// <summary>
    /// Counts previous trade dates only among seeds on the latest trade date, skipping nulls and
    /// values at or below 19000101, and returns the most frequent one. For example, previous dates
    /// A, A, B give A. When nothing qualifies it returns null, and then the Day test only admits
    /// funds whose PrevTradeDateYmd is also null, because nullable int equality treats two nulls as
    /// equal.
    /// </summary>
    private static int? ResolveMajorityPrev(IReadOnlyList<HistoryAsOfCompareSeed> seeds, int latestTradeDate)
    {
        var counts = new Dictionary<int, int>();
        foreach (var seed in seeds)
        {
            if (seed.TradeDateYmd != latestTradeDate || seed.PrevTradeDateYmd is not int prev || prev <= 19000101)
            {
                continue;
            }
            counts[prev] = counts.TryGetValue(prev, out var c) ? c + 1 : 1;
        }
        return counts.Count == 0 ? null : counts.OrderByDescending(kv => kv.Value).First().Key;
    }

    private static RankCandidate ToCandidate(HistoryAsOfCompareSeed seed, bool isMoney)
    {
        // A blank or whitespace InvestType puts the fund into the Unclassified group.
        var mainType = string.IsNullOrWhiteSpace(seed.InvestType)
            ? NavBoardCopyPresenter.Unclassified
            : seed.InvestType.Trim();
        return new RankCandidate
        {
            FundCode = seed.FundCode.Trim(),
            MainTypeGroup = mainType,
            TradeDateYmd = seed.TradeDateYmd,
            PrevTradeDateYmd = seed.PrevTradeDateYmd,
            DayRisePercent = seed.DayRisePercent,
            DayRiseValue = seed.DayRiseValue,
            IsDayCompareSortable = seed.IsDayCompareSortable,
            MoneyDayMetric = seed.MoneyDayMetric,
            MoneySortMetric = seed.MoneySortMetric,
            WeekValue = seed.WeekValue,
            MonthValue = seed.MonthValue,
            QuarterValue = seed.QuarterValue,
            HalfYearValue = seed.HalfYearValue,
            YearValue = seed.YearValue,
            ThisYearValue = seed.ThisYearValue,
            TwoYearValue = seed.TwoYearValue,
            ThreeYearValue = seed.ThreeYearValue,
            FiveYearValue = seed.FiveYearValue,
            SinceInceptionValue = seed.SinceInceptionValue
        };
    }

    private static BoardCompareApplyPayload ToPayload(
        RankCandidate candidate,
        bool isMoney,
        int latestTradeDate,
        int? majorityPrev)
    {
        // Repeats the non-money and money Day tests from IsEligible. A candidate failing them has
        // no Day rank anyway, but if the two tests drifted apart, a ranked fund could still
        // display "---". They must therefore stay identical.
        var hasD = isMoney
            ? candidate.MoneySortMetric is not null
            : candidate.IsDayCompareSortable
              && candidate.TradeDateYmd == latestTradeDate
              && candidate.PrevTradeDateYmd == majorityPrev
              && candidate.DayRisePercent is not null
              && Math.Abs(candidate.DayRisePercent.Value) <= 20m;

        // Day gets only rank texts, with no rise text. Each later period gets a rise text, a type
        // rank and an overall rank. The RiseUp flags are derived from the formatted rise text, so
        // a null value passes "---" to IsRiseUpText.
        return new BoardCompareApplyPayload
        {
            DayTypeRankText = hasD ? FormatRank(candidate.TypeRanks, ComparePeriod.Day) : "---",
            DayAllRankText = hasD ? FormatRank(candidate.AllRanks, ComparePeriod.Day) : "---",
            WeekRiseText = FormatCompareValue(candidate.WeekValue, isMoney),
            WeekRankText = FormatRank(candidate.TypeRanks, ComparePeriod.Week),
            WeekAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.Week),
            MonthRiseText = FormatCompareValue(candidate.MonthValue, isMoney),
            MonthRankText = FormatRank(candidate.TypeRanks, ComparePeriod.Month),
            MonthAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.Month),
            QuarterRiseText = FormatCompareValue(candidate.QuarterValue, isMoney),
            QuarterRankText = FormatRank(candidate.TypeRanks, ComparePeriod.Quarter),
            QuarterAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.Quarter),
            HalfYearRiseText = FormatCompareValue(candidate.HalfYearValue, isMoney),
            HalfYearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.HalfYear),
            HalfYearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.HalfYear),
            YearRiseText = FormatCompareValue(candidate.YearValue, isMoney),
            YearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.Year),
            YearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.Year),
            ThisYearRiseText = FormatCompareValue(candidate.ThisYearValue, isMoney),
            ThisYearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.ThisYear),
            ThisYearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.ThisYear),
            TwoYearRiseText = FormatCompareValue(candidate.TwoYearValue, isMoney),
            TwoYearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.TwoYear),
            TwoYearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.TwoYear),
            ThreeYearRiseText = FormatCompareValue(candidate.ThreeYearValue, isMoney),
            ThreeYearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.ThreeYear),
            ThreeYearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.ThreeYear),
            FiveYearRiseText = FormatCompareValue(candidate.FiveYearValue, isMoney),
            FiveYearRankText = FormatRank(candidate.TypeRanks, ComparePeriod.FiveYear),
            FiveYearAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.FiveYear),
            SinceInceptionRiseText = FormatCompareValue(candidate.SinceInceptionValue, isMoney),
            SinceInceptionRankText = FormatRank(candidate.TypeRanks, ComparePeriod.SinceInception),
            SinceInceptionAllRankText = FormatAllRank(candidate.AllRanks, ComparePeriod.SinceInception),
            WeekRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.WeekValue, isMoney)),
            MonthRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.MonthValue, isMoney)),
            QuarterRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.QuarterValue, isMoney)),
            HalfYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.HalfYearValue, isMoney)),
            YearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.YearValue, isMoney)),
            ThisYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.ThisYearValue, isMoney)),
            TwoYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.TwoYearValue, isMoney)),
            ThreeYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.ThreeYearValue, isMoney)),
            FiveYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.FiveYearValue, isMoney)),
            SinceInceptionRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(FormatCompareValue(candidate.SinceInceptionValue, isMoney))
        };
    }

    /// <summary>
    /// Day ranks by MoneySortMetric for money funds and by DayRisePercent otherwise. Every other
    /// period reads the same field regardless of isMoney. The fallback arm returns null for every
    /// candidate, so such a period would never have an eligible fund.
    /// </summary>
    private static Func<RankCandidate, decimal?> MetricSelector(ComparePeriod period, bool isMoney)
    {
        return period switch
        {
            ComparePeriod.Day => isMoney ? c => c.MoneySortMetric : c => c.DayRisePercent,
            ComparePeriod.Week => c => c.WeekValue,
            ComparePeriod.Month => c => c.MonthValue,
            ComparePeriod.Quarter => c => c.QuarterValue,
            ComparePeriod.HalfYear => c => c.HalfYearValue,
            ComparePeriod.Year => c => c.YearValue,
            ComparePeriod.ThisYear => c => c.ThisYearValue,
            ComparePeriod.TwoYear => c => c.TwoYearValue,
            ComparePeriod.ThreeYear => c => c.ThreeYearValue,
            ComparePeriod.FiveYear => c => c.FiveYearValue,
            ComparePeriod.SinceInception => c => c.SinceInceptionValue,
            _ => _ => null
        };
    }

    /// <summary>
    /// Keeps eligible candidates, sorts them by metric from high to low, and breaks ties by
    /// FundCode in ordinal order. For example, codes "000002" and "000001" both at 0.05 rank
    /// "000001" first. Each call writes only the given period's entry, so repeated calls for
    /// different periods do not disturb each other.
    /// </summary>
    private static void AssignTypeRanks(
        IEnumerable<RankCandidate> source,
        ComparePeriod period,
        Func<RankCandidate, decimal?> selector,
        int latestTradeDate = 0,
        int? majorityPrev = null,
        bool isMoney = false)
    {
        // Eligibility has already removed null metrics for the chosen selector, so the sort only
        // compares real values.
        var ranked = source
            .Where(c => IsEligible(c, period, selector, latestTradeDate, majorityPrev, isMoney))
            .OrderByDescending(selector)
            .ThenBy(c => c.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < ranked.Count; i++)
        {
            ranked[i].TypeRanks[period] = new RankValue(i + 1, ranked.Count);
        }
    }

    /// <summary>
    /// Same procedure as AssignTypeRanks, but writes into AllRanks and is called once per period
    /// over the full candidate list.
    /// </summary>
    private static void AssignAllRanks(
        IEnumerable<RankCandidate> source,
        ComparePeriod period,
        Func<RankCandidate, decimal?> selector,
        int latestTradeDate = 0,
        int? majorityPrev = null,
        bool isMoney = false)
    {
        var ranked = source
            .Where(c => IsEligible(c, period, selector, latestTradeDate, majorityPrev, isMoney))
            .OrderByDescending(selector)
            .ThenBy(c => c.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < ranked.Count; i++)
        {
            ranked[i].AllRanks[period] = new RankValue(i + 1, ranked.Count);
        }
    }

    /// <summary>
    /// For every period except Day, a fund is eligible exactly when its selected value is non-null,
    /// and the date arguments are not used.
    /// </summary>
    private static bool IsEligible(
        RankCandidate candidate,
        ComparePeriod period,
        Func<RankCandidate, decimal?> selector,
        int latestTradeDate,
        int? majorityPrev,
        bool isMoney)
    {
        if (period == ComparePeriod.Day)
        {
            if (isMoney)
            {
                // Money funds need only a non-null MoneySortMetric for the Day ranking; the date
                // checks are skipped.
                return candidate.MoneySortMetric is not null;
            }

            // The fund must be marked sortable, sit on the latest trade date, share the majority
            // previous trade date and have a daily change.
            if (!candidate.IsDayCompareSortable
                || candidate.TradeDateYmd != latestTradeDate
                || candidate.PrevTradeDateYmd != majorityPrev
                || candidate.DayRisePercent is null)
            {
                return false;
            }

            // The bound is inclusive and applies to DayRisePercent as stored. A value of 20 or -20
            // passes, while 20.01 or -20.5 is left unranked.
            return Math.Abs(candidate.DayRisePercent.Value) <= 20m;
        }

        return selector(candidate) is not null;
    }

    /// <summary>
    /// Null gives "---". Money values are shown with four decimals in the invariant culture, for
    /// example 2.5 becomes "2.5000". Other values are multiplied by 100 and shown with two decimals
    /// and a percent sign, using the current culture through string interpolation. For example,
    /// 0.0123 becomes "1.23%" and -0.005 becomes "-0.50%".
    /// </summary>
    private static string FormatCompareValue(decimal? value, bool isMoney)
    {
        if (value is null)
        {
            return "---";
        }
        return isMoney
            ? value.Value.ToString("0.0000", CultureInfo.InvariantCulture)
            : $"{value.Value * 100m:0.00}%";
    }

    /// <summary>
    /// Gives "order/count" when a rank was stored for the period, otherwise "---".
    /// </summary>
    private static string FormatRank(IReadOnlyDictionary<ComparePeriod, RankValue> ranks, ComparePeriod period)
    {
        return ranks.TryGetValue(period, out var rank) ? $"{rank.Order}/{rank.Count}" : "---";
    }

    /// <summary>
    /// Produces exactly the FormatRank output for the overall-rank columns.
    /// </summary>
    private static string FormatAllRank(IReadOnlyDictionary<ComparePeriod, RankValue> ranks, ComparePeriod period)
    {
        return FormatRank(ranks, period);
    }
}
