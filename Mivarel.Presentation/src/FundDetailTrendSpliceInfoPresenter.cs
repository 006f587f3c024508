/*
 * Builds the text for a combined fund chart at one focused trading day: an info-panel snapshot, a
 * one-line hover summary, and a tooltip list of the overlay funds. Build picks the focus day from
 * the main fund's date list and reads the main row by index. It then resolves each overlay series
 * by date, taking the value on or before that day, so overlays need not share the main fund's
 * dates. Values print with four decimals and percentages with two, signed; a missing value prints
 * as "---". In money mode the change amount becomes "---" and the change percent is the day's
 * value followed by "%".
 */
namespace Mivarel.Presentation
{
    /// <summary>组合窗基金信息：主基金行与各叠加行的文本构建；主基金行色环索引用 <c>-1</c>。</summary>
    public static class FundDetailTrendSpliceInfoPresenter
    {
        /// <summary>主基金行色环索引。</summary>
        public const int MainFundColorIndex = -1;

        /// <summary>主基金折线系列及其当日 NAV，用于构建「组合窗基金信息」各行。</summary>
        public sealed record MainFundSeries(
            string FundCode,
            string FundName,
            IReadOnlyList<DateTime> Dates,
            IReadOnlyList<double> AdjNavValues,
            IReadOnlyList<double> UnitNavValues,
            bool IsMoney = false);

        /// <summary>
        /// One display row with every figure already formatted as text; IsRise is true when the
        /// change amount is zero or positive, and also for an overlay with no value.
        /// </summary>
        public sealed record SpliceInfoRow(
            string FundCode,
            string FundName,
            string NavText,
            string AdjNavText,
            string DeltaText,
            string PctText,
            int ColorIndex,
            bool IsRise,
            bool IsIndex = false);

        public sealed record SpliceInfoSnapshot(
            string TitleText,
            IReadOnlyList<SpliceInfoRow> Rows);

        /// <summary>按焦点交易日构建组合窗基金信息：首行为主基金，其后各行与 <paramref name="spliceSeries"/> 顺序一致。</summary>
        public static SpliceInfoSnapshot Build(
            int focusIndex,
            MainFundSeries mainFund,
            IReadOnlyList<FundDetailTrendSplicePresenter.SpliceSeries> spliceSeries)
        {
            // An empty date list or a focus index outside it gives the empty title and no rows,
            // rather than a partial snapshot.
            if (mainFund.Dates.Count == 0 || focusIndex < 0 || focusIndex >= mainFund.Dates.Count)
            {
                return new SpliceInfoSnapshot(
                    FundDetailTrendSpliceInfoCopyPresenter.TitleEmpty,
                    Array.Empty<SpliceInfoRow>());
            }

            // Dropping the time part makes the overlay lookups compare whole days.
            var focusDate = mainFund.Dates[focusIndex].Date;
            var titleText = FundDetailTrendSpliceInfoCopyPresenter.FormatTitle(focusDate);

            // The main fund's row is always first, followed by one row per overlay.
            var rows = new List<SpliceInfoRow>(1 + spliceSeries.Count)
            {
                BuildMainFundRow(mainFund, focusDate, focusIndex),
            };

            foreach (var series in spliceSeries)
            {
                rows.Add(BuildSpliceRow(series, focusDate));
            }

            return new SpliceInfoSnapshot(titleText, rows);
        }

        /// <param name="isMoney">是否为七日年化/万份收益模式，true 表示幅度直接显示当日值加 %，false 表示幅度用日涨跌幅。</param>
        public static string BuildHoverMarkInfo(
            int focusIndex,
            IReadOnlyList<DateTime> baseDates,
            IReadOnlyList<double> mainAdjNavValues,
            IReadOnlyList<FundDetailTrendSplicePresenter.SpliceSeries> spliceSeries,
            int benchmarkIndex,
            bool percentMode,
            IReadOnlyList<double>? mainUnitNavValues = null,
            bool isMoney = false)
        {
            // Only the base date list bounds the focus index, so the main value list can be
            // shorter than it; an index past the value list then reads as 0.
            if (focusIndex < 0 || focusIndex >= baseDates.Count || mainAdjNavValues.Count == 0)
            {
                return "---";
            }

            var focusDate = baseDates[focusIndex].Date;

            // Without percent mode only the main fund's adjusted value is shown, and the overlays
            // are ignored.
            if (!percentMode)
            {
                var nav = focusIndex < mainAdjNavValues.Count ? mainAdjNavValues[focusIndex] : 0d;
                return FundDetailTrendSpliceInfoCopyPresenter.FormatHoverRaw(focusDate, nav.ToString("0.0000"));
            }

            var mainNav = focusIndex < mainAdjNavValues.Count ? mainAdjNavValues[focusIndex] : 0d;
            // On the first day, or past the end of the value list, the previous value equals the
            // current one, so the change is "0.00%"; values 1.0000 then 1.0250 at index 1 give
            // "+2.50%".
            var mainPrevNav = focusIndex > 0 && focusIndex - 1 < mainAdjNavValues.Count
                ? mainAdjNavValues[focusIndex - 1]
                : mainNav;

            string mainPctText;
            if (isMoney)
            {
                mainPctText = mainNav.ToString("0.0000") + "%";
            }
            else
            {
                mainPctText = FormatSignedPercent(ComputeDailyPct(mainNav, mainPrevNav));
            }

            var parts = new List<string>(1 + spliceSeries.Count)
            {
                FundDetailTrendSpliceInfoCopyPresenter.FormatHoverMain(focusDate, mainPctText),
            };

            foreach (var series in spliceSeries)
            {
                // A fresh date map is built for each series on every call; the overlay is matched
                // by date, not by index.
                var seriesMap = FundDetailTrendSplicePresenter.BuildDateMap(series.Dates, series.AdjNavValues);
                var navOnly = FundDetailTrendSplicePresenter.TryResolveValueOnOrBefore(seriesMap, focusDate);
                if (!navOnly.HasValue)
                {
                    // An overlay with nothing on or before the focus day shows as "CODE ---" and
                    // keeps its place in the list.
                    parts.Add(series.FundCode + " ---");
                    continue;
                }

                // Money overlays show the day's value with "%" instead of a daily change.
                if (series.IsMoney)
                {
                    parts.Add(series.FundCode + " " + navOnly.Value.ToString("0.0000") + "%");
                    continue;
                }

                // With no earlier value the series is compared with itself, which gives "0.00%".
                var seriesPrev = FundDetailTrendSplicePresenter.TryResolvePreviousValue(seriesMap, focusDate);
                var seriesPctText = FormatSignedPercent(
                    ComputeDailyPct(navOnly.Value, seriesPrev ?? navOnly.Value));
                parts.Add(series.FundCode + " " + seriesPctText);
            }

            return string.Join(" | ", parts);
        }

        /// <summary>折线图 Tip 基金标识仅用于 ToolTip 辅助（机制1）。</summary>
        public static string BuildTipSummary(IReadOnlyList<FundDetailTrendSplicePresenter.SpliceSeries> spliceSeries)
        {
            // With no overlays there is no tooltip text at all.
            if (spliceSeries.Count == 0)
            {
                return string.Empty;
            }

            var codes = new List<string>(spliceSeries.Count);
            foreach (var series in spliceSeries)
            {
                // A blank name falls back to the code, so the entry then reads as the code twice.
                var label = string.IsNullOrWhiteSpace(series.FundName)
                    ? series.FundCode
                    : series.FundName;
                codes.Add(series.FundCode + " " + label);
            }

            return FundDetailTrendSpliceInfoCopyPresenter.FormatOverlayTip(
                string.Join(", ", codes),
                spliceSeries.Count);
        }

        /// <summary>
        /// Percent change from prevNav to nav; a previous value smaller than 1e-6 in magnitude
        /// gives 0 instead of dividing by it. For example, 2.00 to 2.10 gives 5.
        /// </summary>
        private static double ComputeDailyPct(double nav, double prevNav)
        {
            if (Math.Abs(prevNav) < 1e-6)
            {
                return 0d;
            }

            return (nav - prevNav) / prevNav * 100d;
        }

        private static string FormatSignedPercent(double pct)
        {
            // Positive values get "+", negative values get "-", and zero prints unsigned: 1.234
            // gives "+1.23%", -0.5 gives "-0.50%", 0 gives "0.00%".
            return pct.ToString("+0.00;-0.00;0.00") + "%";
        }

        private static SpliceInfoRow BuildMainFundRow(
            MainFundSeries mainFund,
            DateTime focusDate,
            int focusIndex)
        {
            // The NAV column prefers the unit value at the index, then the adjusted value, then 0
            // when both lists are too short.
            var nav = focusIndex < mainFund.UnitNavValues.Count
                ? mainFund.UnitNavValues[focusIndex]
                : focusIndex < mainFund.AdjNavValues.Count
                    ? mainFund.AdjNavValues[focusIndex]
                    : 0;
            // When the adjusted list is too short, the adjusted figure falls back to the NAV
            // chosen above.
            var adj = focusIndex < mainFund.AdjNavValues.Count
                ? mainFund.AdjNavValues[focusIndex]
                : nav;
            // 主基金首行：涨跌额与涨跌幅按当日与前一交易日累计净值计算，首个交易日视为 0；
            // 资金流口径「涨跌额」为「---」，「涨跌幅」为当日累计净值加 %。
            var prevIdx = Math.Max(0, focusIndex - 1);
            // A previous index beyond the adjusted list falls back to today's value, which gives
            // no change.
            var prevAdj = prevIdx < mainFund.AdjNavValues.Count
                ? mainFund.AdjNavValues[prevIdx]
                : adj;
            if (prevIdx == focusIndex)
            {
                prevAdj = adj;
            }

            var delta = adj - prevAdj;
            // For example, prevAdj 1.2000 and adj 1.2300 give a delta of 0.0300 and a pct of 2.50.
            var pct = Math.Abs(prevAdj) < 1e-6 ? 0d : delta / prevAdj * 100d;

            // In money mode BuildRow still sets IsRise from the numeric delta, even though the
            // delta text is replaced.
            if (mainFund.IsMoney)
            {
                const string deltaUnavailable = "---";
                var pctText = adj.ToString("0.0000") + "%";
                return BuildRow(
                    mainFund.FundCode,
                    mainFund.FundName,
                    nav,
                    adj,
                    delta,
                    pct,
                    MainFundColorIndex,
                    false,
                    deltaTextOverride: deltaUnavailable,
                    pctTextOverride: pctText);
            }

            return BuildRow(
                mainFund.FundCode,
                mainFund.FundName,
                nav,
                adj,
                delta,
                pct,
                MainFundColorIndex,
                false);
        }

        private static SpliceInfoRow BuildSpliceRow(
            FundDetailTrendSplicePresenter.SpliceSeries series,
            DateTime focusDate)
        {
            // Overlay values are always resolved by date against the focus day and never by the
            // main fund's index.
            var map = series.GetDateMap();
            var currentValue = FundDetailTrendSplicePresenter.TryResolveValueOnOrBefore(map, focusDate);
            // An index series passes NaN as its adjusted value below, so its adjusted column reads
            // "---".
            var isIndex = series.Kind == FundSpliceSeriesKind.Index;
            // Money series get the annual suffix added unless the name already contains the needle
            // (ordinal match), so the suffix is never doubled.
            var displayName = series.IsMoney && !series.FundName.Contains(FundDetailTrendSpliceInfoCopyPresenter.AnnualNeedle, StringComparison.Ordinal)
                ? series.FundName + FundDetailTrendSpliceInfoCopyPresenter.AnnualSuffix
                : series.FundName;
            if (!currentValue.HasValue)
            {
                // With no value on or before the focus day, every figure is "---" and the row
                // counts as rising.
                return new SpliceInfoRow(
                    series.FundCode,
                    displayName,
                    "---",
                    "---",
                    "---",
                    "---",
                    series.ColorIndex,
                    true,
                    isIndex);
            }

            // With no earlier value the series is compared with itself, so both delta and pct are
            // 0.
            var previousValue = FundDetailTrendSplicePresenter.TryResolvePreviousValue(map, focusDate);
            var prevSeriesValue = previousValue ?? currentValue.Value;
            var seriesDelta = currentValue.Value - prevSeriesValue;
            var seriesPct = Math.Abs(prevSeriesValue) < 1e-6 ? 0d : seriesDelta / prevSeriesValue * 100d;

            var nav = currentValue.Value;
            var unitNavValues = series.UnitNavValues;
            // The NAV column prefers the unit series resolved by the same date, and falls back to
            // the adjusted value when that list is null, empty or has nothing on or before the
            // day. The change figures always come from the adjusted series.
            if (unitNavValues != null && unitNavValues.Count > 0)
            {
                var unitMap = FundDetailTrendSplicePresenter.BuildDateMap(series.Dates, series.UnitNavValues);
                var unitValue = FundDetailTrendSplicePresenter.TryResolveValueOnOrBefore(unitMap, focusDate);
                nav = unitValue ?? currentValue.Value;
            }
            var deltaUnavailableMarker = "---";
            // Money overlays replace the delta with "---" and show the adjusted value plus "%" as
            // the percent.
            return BuildRow(
                series.FundCode,
                displayName,
                nav,
                isIndex ? double.NaN : currentValue.Value,
                seriesDelta,
                seriesPct,
                series.ColorIndex,
                isIndex,
                deltaTextOverride: series.IsMoney ? deltaUnavailableMarker : null,
                pctTextOverride: series.IsMoney ? currentValue.Value.ToString("0.0000") + "%" : null);
        }

        private static SpliceInfoRow BuildRow(
            string code,
            string name,
            double nav,
            double adjNav,
            double delta,
            double pct,
            int colorIndex,
            bool isIndex,
            string? deltaTextOverride = null,
            string? pctTextOverride = null)
        {
            // Index rows and NaN adjusted values both show "---" in the adjusted column.
            var adjNavText = isIndex || double.IsNaN(adjNav) ? "---" : adjNav.ToString("0.0000");
            // Overrides win over the numeric figures; the numeric delta is signed like the
            // percent, with an unsigned zero.
            var deltaText = deltaTextOverride ?? delta.ToString("+0.0000;-0.0000;0.0000");
            var pctText = pctTextOverride ?? (pct.ToString("+0.00;-0.00;0.00") + "%");

            // IsRise comes from the raw delta, so a zero change counts as a rise.
            return new SpliceInfoRow(
                code,
                name,
                nav.ToString("0.0000"),
                adjNavText,
                deltaText,
                pctText,
                colorIndex,
                delta >= 0,
                isIndex);
        }
    }
}
