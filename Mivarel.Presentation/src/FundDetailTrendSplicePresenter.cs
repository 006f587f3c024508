/*
 * Aligns overlay fund and index series onto the main trend chart's base trading dates so they can
 * be drawn beside the main series. Each series keeps a date-to-value map, built once on first use.
 * The map is queried with a carry-forward lookup: the latest value on or before each base date.
 * Values come out either raw, or in percent mode as ratios against a value resolved at a benchmark
 * date. Money-kind series in percent mode skip that rebasing and only divide by 100. The remaining
 * types hold the current overlay snapshot, status-bar message text and tab selection.
 */
using Mivarel.Presentation;

namespace Mivarel.Presentation;

/// <summary>
/// Pure helpers for align-to-base-dates splice series used by the NAV trend view.
/// </summary>
public static class FundDetailTrendSplicePresenter
{
    public sealed record SpliceSeries
    {
        /// <summary>
        /// Cache filled on the first GetDateMap call and reused after that; a with-expression on
        /// this record copies it along with the other fields.
        /// </summary>
        private Dictionary<DateTime, double>? _dateMap;

        public SpliceSeries(
            string FundCode,
            string FundName,
            int ColorIndex,
            IReadOnlyList<DateTime> Dates,
            IReadOnlyList<double> AdjNavValues,
            FundSpliceSeriesKind Kind = FundSpliceSeriesKind.Fund,
            IReadOnlyList<double>? UnitNavValues = null,
            bool IsMoney = false)
        {
            this.FundCode = FundCode;
            this.FundName = FundName;
            this.ColorIndex = ColorIndex;
            this.Dates = Dates;
            this.AdjNavValues = AdjNavValues;
            this.Kind = Kind;
            this.UnitNavValues = UnitNavValues;
            this.IsMoney = IsMoney;
        }

        public string FundCode { get; init; }
        public string FundName { get; init; }
        public int ColorIndex { get; init; }
        public IReadOnlyList<DateTime> Dates { get; init; }
        public IReadOnlyList<double> AdjNavValues { get; init; }
        public FundSpliceSeriesKind Kind { get; init; }
        public IReadOnlyList<double>? UnitNavValues { get; init; }

        public bool IsMoney { get; init; }

        /// <summary>
        /// Keys are dates cut to midnight, taken from Dates and AdjNavValues only; UnitNavValues
        /// play no part in alignment.
        /// </summary>
        internal Dictionary<DateTime, double> GetDateMap() =>
            _dateMap ??= BuildDateMap(Dates, AdjNavValues);
    }

    public sealed record AlignedSpliceSegment(
        string FundCode,
        string FundName,
        int ColorIndex,
        IReadOnlyList<double?> DisplayValues);

    /// <summary>
    /// Returns one segment per series that yields something usable, each holding exactly viewCount
    /// slots that line up with baseDates[viewStart..]; a series that cannot be resolved is left
    /// out, not returned empty.
    /// </summary>
    public static IReadOnlyList<AlignedSpliceSegment> BuildAlignedDisplaySegments(
        IReadOnlyList<DateTime> baseDates,
        int visibleStart,
        int visibleCount,
        int benchmarkIndex,
        IReadOnlyList<SpliceSeries> spliceSeries,
        bool percentMode)
    {
        if (baseDates.Count == 0 || spliceSeries.Count == 0)
            return [];

        // Out-of-range windows are pulled back inside, e.g. 10 base dates with visibleStart 12 and
        // visibleCount 5 give viewStart 9 and viewCount 1; a visibleCount of 0 becomes 1.
        var viewStart = Math.Clamp(visibleStart, 0, baseDates.Count - 1);
        var viewCount = Math.Clamp(visibleCount, 1, baseDates.Count - viewStart);
        // A benchmark index outside baseDates falls back to the first visible date.
        var benchmark = benchmarkIndex >= 0 && benchmarkIndex < baseDates.Count
            ? benchmarkIndex
            : viewStart;

        var result = new List<AlignedSpliceSegment>(spliceSeries.Count);
        foreach (var series in spliceSeries)
        {
            var byDate = series.GetDateMap();
            // For money series in percent mode, the stored values are read as percentages and
            // turned into plain ratios (2.5 becomes 0.025) with no benchmark rebasing; the segment
            // is dropped only if no visible date resolves.
            if (series.IsMoney && percentMode)
            {
                var arith = new double?[viewCount];
                var hasAny = false;
                for (var i = 0; i < viewCount; i++)
                {
                    var target = baseDates[viewStart + i];
                    var pct = TryResolveValueOnOrBefore(byDate, target.Date);
                    if (pct.HasValue)
                    {
                        arith[i] = pct.Value / 100d;
                        hasAny = true;
                    }
                }

                if (hasAny)
                    result.Add(new AlignedSpliceSegment(
                        series.FundCode, series.FundName, series.ColorIndex, arith));
                continue;
            }

            // The base value comes from the benchmark date, or, failing that, from the earliest
            // visible date on which the series has any value on or before it.
            var resolvedBase = TryResolveValueOnOrBefore(byDate, baseDates[benchmark].Date);
            if (!resolvedBase.HasValue)
            {
                for (var i = viewStart; i < viewStart + viewCount; i++)
                {
                    resolvedBase = TryResolveValueOnOrBefore(byDate, baseDates[i].Date);
                    if (resolvedBase.HasValue)
                        break;
                }
            }

            // A missing base, or one with magnitude under 1e-7, drops the whole series rather than
            // emitting ratios against it.
            if (!resolvedBase.HasValue || Math.Abs(resolvedBase.Value) < 1e-7)
                continue;

            var values = new double?[viewCount];
            for (var i = 0; i < viewCount; i++)
            {
                var target = baseDates[viewStart + i].Date;
                // Base dates earlier than the series' first entry resolve to nothing and stay
                // null, leaving a gap at the start of the line.
                var resolved = TryResolveValueOnOrBefore(byDate, target);
                values[i] = resolved.HasValue
                    ? (percentMode
                        ? MfcFundTrendChartRenderer.ToPercentRatio(resolved.Value, resolvedBase.Value)
                        : resolved.Value)
                    : null;
            }

            result.Add(new AlignedSpliceSegment(
                series.FundCode, series.FundName, series.ColorIndex, values));
        }

        return result;
    }

    /// <summary>
    /// False for an empty list or when every slot of every segment is null; stops at the first
    /// non-null value.
    /// </summary>
    public static bool HasAnyDisplayPoint(IReadOnlyList<AlignedSpliceSegment> segments)
    {
        foreach (var s in segments)
            foreach (var v in s.DisplayValues)
                if (v.HasValue)
                    return true;
        return false;
    }

    /// <summary>
    /// Keeps input order, duplicates included.
    /// </summary>
    public static IReadOnlyList<string> SummarizeCodes(IReadOnlyList<SpliceSeries> series) =>
        series.Select(s => s.FundCode).ToArray();

    public static IReadOnlyList<FundSpliceCodeSelection> SummarizeSelections(IReadOnlyList<SpliceSeries> series) =>
        series.Select(s => new FundSpliceCodeSelection(s.FundCode, s.Kind)).ToArray();

    public static Dictionary<DateTime, double> BuildDateMap(
        IReadOnlyList<DateTime> dates,
        IReadOnlyList<double> values)
    {
        // Extra entries in the longer list are ignored; if two inputs fall on the same calendar
        // day, the later one in the list wins.
        var count = Math.Min(dates.Count, values.Count);
        var map = new Dictionary<DateTime, double>(count);
        for (var i = 0; i < count; i++)
            map[dates[i].Date] = values[i];
        return map;
    }

    /// <summary>Resolve a value on or before <paramref name="target"/> from a per-series date map.</summary>
    public static double? TryResolveValueOnOrBefore(Dictionary<DateTime, double> byDate, DateTime target)
    {
        // An exact day hit is a dictionary lookup; otherwise a linear scan keeps the largest key
        // not after the target. For example, keys 1st, 3rd and 7th with target 5th give the 3rd's
        // value. The result is null when the map is empty or every key is later.
        var key = target.Date;
        if (byDate.TryGetValue(key, out var exact))
            return exact;

        double? best = null;
        var bestKey = DateTime.MinValue;
        foreach (var pair in byDate)
        {
            if (pair.Key > key || pair.Key < bestKey)
                continue;
            bestKey = pair.Key;
            best = pair.Value;
        }

        return best;
    }

    /// <summary>Previous known value strictly before <paramref name="target"/>.</summary>
    public static double? TryResolvePreviousValue(
        Dictionary<DateTime, double> byDate,
        DateTime target)
    {
        // Same scan as the on-or-before lookup but with the target day itself excluded, so a value
        // on the target day is never returned.
        var key = target.Date;
        double? best = null;
        var bestKey = DateTime.MinValue;
        foreach (var pair in byDate)
        {
            if (pair.Key >= key || pair.Key < bestKey)
                continue;
            bestKey = pair.Key;
            best = pair.Value;
        }

        return best;
    }

    /// <summary>
    /// Walks back from the end to the last non-null slot and maps its index into the plot
    /// rectangle; returns false, with default outputs, when there is no such slot.
    /// </summary>
    public static bool TryResolveEndLabelAnchor(
        IReadOnlyList<double?> displayValues,
        MfcRect plot,
        MfcYAxisScale scale,
        out MfcPoint anchor,
        out double anchorY)
    {
        anchor = default;
        anchorY = 0;
        if (displayValues.Count == 0)
            return false;

        for (var i = displayValues.Count - 1; i >= 0; i--)
        {
            if (!displayValues[i].HasValue)
                continue;

            anchor = MfcFundTrendChartRenderer.MapPoint(
                i, displayValues.Count, displayValues[i]!.Value, plot, scale);
            // The Y coordinate is handed back separately as well as inside the point.
            anchorY = anchor.Y;
            return true;
        }

        return false;
    }
}

/// <summary>Mutable snapshot of spliced fund series for chart render.</summary>
public sealed class FundDetailTrendSpliceSeriesState
{
    /// <summary>
    /// Never null: Set turns a null argument into an empty list.
    /// </summary>
    public IReadOnlyList<FundDetailTrendSplicePresenter.SpliceSeries> Items { get; private set; } = [];

    public int Count => Items.Count;

    public bool HasItems => Count > 0;

    public void Set(IReadOnlyList<FundDetailTrendSplicePresenter.SpliceSeries> items) =>
        Items = items ?? [];

    public void Clear() => Items = [];
}

/// <summary>
/// Status-bar messages for the overlay feature; FormatLoadedEmpty chooses between the index
/// login/cache hint and the no-adjusted-NAV message.
/// </summary>
public static class FundDetailTrendSpliceStatusCopyPresenter
{
    public const string IndexNeedsLoginNoCache =
        "净值走势图：叠加指数需要先登录（本机无指数日K缓存）";

    public const string OpenDetailBeforeSplice =
        "净值走势图：请先打开基金详情再叠加";

    public const string CannotSpliceSelf =
        "净值走势图：不能叠加当前基金自身";

    public const string DialogOpenFailed =
        "净值走势图：叠加对话框打开失败";

    public const string Cleared =
        "净值走势图：已清空叠加基金";

    public const string IndexNeedsLoginOrCache =
        "净值走势图：指数叠加需登录或本机指数日K缓存（可先打开指数看板预热）";

    public const string NoAdjNavHistory =
        "净值走势图：叠加基金无可用复权净值历史";

    public const string LoadedButMisaligned =
        "净值走势图：叠加已加载但与主图交易日无法对齐";

    public static string FormatIndexNoDaily(string code) =>
        $"净值走势图：指数 {code} 无可用日K";

    public static string FormatLoadedEmpty(bool hasIndexSelection) =>
        hasIndexSelection ? IndexNeedsLoginOrCache : NoAdjNavHistory;

    public static string FormatSpliced(string joinedCodes) =>
        $"净值走势图：已叠加 {joinedCodes}";
}

/// <summary>View / other-info tab selection (headless).</summary>
public sealed class FundDetailTrendTabSelectionState
{
    /// <summary>
    /// Plain holders with no validation; any enum value can be assigned.
    /// </summary>
    public FundDetailTrendViewTab ViewTab { get; set; }

    public FundDetailTrendOtherInfoTab OtherInfoTab { get; set; }

    public bool IsViewTab(FundDetailTrendViewTab tab) => ViewTab == tab;

    public bool IsOtherInfoTab(FundDetailTrendOtherInfoTab tab) => OtherInfoTab == tab;
}
