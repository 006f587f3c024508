/*
 * Turns fund net-value data into NavBoardSnapshot objects for a board view. It builds latest-day
 * boards from local rows, latest boards with multi-period comparisons from a
 * FundReportSnapshot2Payload, per-fund history lists, and empty or unavailable placeholders. Each
 * latest path filters its input, takes the newest trade date and a previous-trade-date anchor, and
 * assigns 1-based ranks both inside each main-type group and across the whole set. It then orders
 * the rows and formats every cell as text. Ranks are written into mutable carrier objects before
 * the final Select reads them, so ranking must finish before rows are built.
 */
using System.Globalization;
using Mivarel.Domain.NavStore;

namespace Mivarel.Application;

/// <summary>
/// Holds no fields, so one instance can serve every build. Each call creates its own carriers or
/// candidates and ranks only those.
/// </summary>
public sealed class NavBoardPresenter
{
    /// <summary>
    /// Public-universe shortcut. No minimum-trade-date filter is applied, and the Public ordering
    /// puts day-sortable rows first.
    /// </summary>
    public NavBoardSnapshot BuildLatest(IReadOnlyList<FundLatestSnapshotRow> rows)
        => BuildLatest(rows, ChromeNavUniverse.Public);

    /// <summary>
    /// Builds one row for a detail view from a single row after healing its rise fields. The row is
    /// numbered 1 and passed as not day-sortable. Its CategoryRankText is therefore always the
    /// empty placeholder, and no ranks are computed.
    /// </summary>
    public NavBoardRow BuildDetailLatestRow(FundLatestSnapshotRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        return BuildLatestRow(HealLatestRiseFields(row), 1, false);
    }

    /// <summary>
    /// Order matters here. Filtering happens before the anchors are taken, so a dropped row can
    /// never set latestTradeDate. Both rank passes run before ordering, because the final Select
    /// reads TypeRank and AllRank from the same carrier objects. An Empty snapshot is returned when
    /// nothing survives either filter.
    /// </summary>
    public NavBoardSnapshot BuildLatest(IReadOnlyList<FundLatestSnapshotRow> rows, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(rows);

        // This overload and the payload BuildLatest note a hot-path call. The compare-enrich
        // builders and the money builders do not.
        UiHotPathCallCounterPresenter.NoteBuildLatest();

        // Rows flagged by StartupBoardLifecycleFilter.IsReits are removed before the empty check,
        // so an input made only of such rows yields the empty board. ToArray materializes the
        // result once, so the later Count, Max and Select calls do not re-run the filter.
        rows = rows.Where(static row => !StartupBoardLifecycleFilter.IsReits(row.InvestType, row.InvestStyle)).ToArray();
        if (rows.Count == 0)
        {
            return BuildEmpty(NavBoardCopyPresenter.LatestNavEmpty);
        }

        // Only the Collective and Private universes apply the minimum trade date. The Public
        // universe keeps every row.
        var performance = universe is ChromeNavUniverse.Collective or ChromeNavUniverse.Private;
        if (performance)
        {
            // Rows with a TradeDate below this yyyymmdd integer are dropped. The comparison is
            // plain integer order, which matches calendar order for yyyymmdd values.
            var minTradeDate = StartupBoardLifecycleFilter.MinTradeDateYyyymmddForQsSm();
            rows = rows.Where(row => row.TradeDate >= minTradeDate).ToArray();
        }
        // Checked again because the date filter may have removed every row, and Max below would
        // throw on an empty sequence.
        if (rows.Count == 0)
        {
            return BuildEmpty(NavBoardCopyPresenter.LatestNavEmpty);
        }

        // The newest trade date among surviving rows becomes the header date. It is also the date
        // a row must match to be day-sortable.
        var latestTradeDate = rows.Max(static row => row.TradeDate);
        // The previous-date anchor comes from BoardDateAnchorCalculator, fed with every row's date
        // pair. A row is day-sortable only if its own PrevTradeDate equals this value, so rows
        // whose prior price comes from a different day stay out of the day ranks.
        var latestPrevTradeDate = BoardDateAnchorCalculator.ResolveMajorityPrevTradeDate(
            latestTradeDate,
            rows.Select(static row => (tradeDate: row.TradeDate, prevTradeDate: row.PrevTradeDate)));
        var dayText = FormatTradeDate(latestTradeDate);
        // Each row is healed once here and wrapped in a carrier. Everything after this point reads
        // the healed values: ranks, sort keys and row text.
        var sorted = rows
            .Select(static row => new LatestBoardRankCarrier(HealLatestRiseFields(row)))
            .ToArray();

        // Groups by the resolved main type with case-sensitive ordinal comparison, so type strings
        // that differ only in case form separate groups.
        foreach (var group in sorted.GroupBy(carrier => ResolveMainType(carrier.Row.InvestType, carrier.Row.InvestStyle), StringComparer.Ordinal))
        {
            // Type ranks count only the sortable members of each group. A group with no sortable
            // row leaves TypeRank null for all of its carriers.
            AssignLatestDayTypeRanks(group, latestTradeDate, latestPrevTradeDate);
        }

        // The all-funds pass runs over the full array with the same eligibility and ordering. A
        // fund's AllRank.Count is therefore the total number of sortable rows on the board.
        AssignLatestDayAllRanks(sorted, latestTradeDate, latestPrevTradeDate);

        // Collective and Private boards sort by trade date, then rise rate, then code. The Public
        // board first puts day-sortable rows ahead and orders them by main-type priority, lowest
        // number first. Unsortable rows all get key 999, so their type does not split them. Both
        // halves then fall back to trade date, rise rate and code. Example: a sortable priority-2
        // row precedes a sortable priority-3 row even when the latter rose more, but every
        // sortable row precedes every unsortable one.
        var ordered = performance
            ? sorted
                .OrderByDescending(static carrier => carrier.Row.TradeDate)
                .ThenByDescending(static carrier => carrier.Row.RiseRate)
                .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
                .ToArray()
            : sorted
                .OrderByDescending(carrier => IsLatestSortable(carrier.Row, latestTradeDate, latestPrevTradeDate))
                .ThenBy(carrier => IsLatestSortable(carrier.Row, latestTradeDate, latestPrevTradeDate) ? ResolveMainTypePriority(ResolveMainType(carrier.Row.InvestType, carrier.Row.InvestStyle)) : 999)
                .ThenByDescending(static carrier => carrier.Row.TradeDate)
                .ThenByDescending(static carrier => carrier.Row.RiseRate)
                .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
                .ToArray();

        // Row numbers are 1-based positions in the final order, not ranks. The sortable flag is
        // recomputed per row so that an unranked row hides its rank text.
        return new NavBoardSnapshot(
            NavBoardAvailability.Ready,
            dayText,
            NavBoardCopyPresenter.LatestNavLoadedLocal,
            ordered.Select((carrier, index) => BuildLatestRow(
                carrier,
                index + 1,
                IsLatestSortable(carrier.Row, latestTradeDate, latestPrevTradeDate))).ToArray());
    }

    /// <summary>
    /// Public-universe shortcut for the payload path over non-money funds.
    /// </summary>
    public NavBoardSnapshot BuildLatest(FundReportSnapshot2Payload payload)
        => BuildLatest(payload, ChromeNavUniverse.Public);

    /// <summary>
    /// Notes a hot-path call and builds the non-money snapshot board. The payload items are
    /// filtered inside BuildSnapshotBoard, not here.
    /// </summary>
    public NavBoardSnapshot BuildLatest(FundReportSnapshot2Payload payload, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(payload);
        UiHotPathCallCounterPresenter.NoteBuildLatest();
        return BuildSnapshotBoard(payload, isMoney: false, universe);
    }

    /// <summary>
    /// Public-universe shortcut for the non-money compare board.
    /// </summary>
    public NavBoardSnapshot BuildLatestCompareEnrich(FundReportSnapshot2Payload payload)
        => BuildLatestCompareEnrich(payload, ChromeNavUniverse.Public);

    /// <summary>
    /// Builds the same non-money snapshot board as the payload BuildLatest, but without noting a
    /// hot-path call.
    /// </summary>
    public NavBoardSnapshot BuildLatestCompareEnrich(FundReportSnapshot2Payload payload, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(payload);
        return BuildSnapshotBoard(payload, isMoney: false, universe, retainAllTradeDates: true);
    }

    /// <summary>
    /// Public-universe shortcut. For money rows the Public universe applies no date filter.
    /// </summary>
    public NavBoardSnapshot BuildMoneyLatest(IReadOnlyList<FundMoneyLatestSnapshotRow> rows)
        => BuildMoneyLatest(rows, ChromeNavUniverse.Public);

    /// <summary>
    /// Unlike the other latest paths, only the Collective universe filters money rows by the
    /// minimum trade date, and that filter never empties the board. When no row meets the date, all
    /// rows are kept and the status label switches to the sparse text built from the row count.
    /// Example: 12 rows that are all older than the minimum stay as 12, and the label comes from
    /// FormatCollectiveMoneySparse(12).
    /// </summary>
    public NavBoardSnapshot BuildMoneyLatest(IReadOnlyList<FundMoneyLatestSnapshotRow> rows, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(rows);
        if (rows.Count == 0)
        {
            return BuildEmpty(NavBoardCopyPresenter.MoneyNavEmpty);
        }

        // Default status label. It is replaced only in the Collective fallback below.
        var sourceLoadedLabel = NavBoardCopyPresenter.MoneyNavLoadedLocal;
        if (universe == ChromeNavUniverse.Collective)
        {
            var minTradeDate = StartupBoardLifecycleFilter.MinTradeDateYyyymmddForQsSm();
            var dense = rows.Where(row => row.TradeDate >= minTradeDate).ToArray();
            if (dense.Length > 0)
            {
                rows = dense;
            }
            else
            {
                sourceLoadedLabel = NavBoardCopyPresenter.FormatCollectiveMoneySparse(rows.Count);
            }
        }

        if (rows.Count == 0)
        {
            return BuildEmpty(universe == ChromeNavUniverse.Collective
                ? NavBoardCopyPresenter.CollectiveMoneyMissingBin
                : NavBoardCopyPresenter.MoneyNavEmpty);
        }

        // Anchors are still resolved for money rows, but they only feed the previous-date fallback
        // in BuildMoneyLatestRow. Money ranks ignore them.
        var latestTradeDate = rows.Max(static row => row.TradeDate);
        var latestPrevTradeDate = BoardDateAnchorCalculator.ResolveMajorityPrevTradeDate(
            latestTradeDate,
            rows.Select(static row => (tradeDate: row.TradeDate, prevTradeDate: row.PrevTradeDate)));
        var dayText = FormatTradeDate(latestTradeDate);
        var sorted = rows
            .Select(static row => new MoneyBoardRankCarrier(row))
            .ToArray();

        // Both rank passes receive the whole array, with no grouping by type, and use the same
        // filter and order. TypeRank and AllRank therefore come out equal for each money row. Only
        // rows with a Qrnhsyl value are ranked.
        AssignMoneyDayTypeRanks(sorted);
        AssignMoneyDayAllRanks(sorted);

        // Sorts by newest trade date, then higher Qrnhsyl, then ordinal fund code. A null Qrnhsyl
        // compares lowest, so in this descending sort those rows fall behind rows with a value on
        // the same date.
        var ordered = sorted
            .OrderByDescending(static carrier => carrier.Row.TradeDate)
            .ThenByDescending(static carrier => carrier.Row.Qrnhsyl)
            .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal);

        // ordered is a lazy query. It is enumerated once, by the Select and ToArray here.
        return new NavBoardSnapshot(
            NavBoardAvailability.Ready,
            dayText,
            sourceLoadedLabel,
            ordered.Select((carrier, index) => BuildMoneyLatestRow(carrier, index + 1, latestTradeDate, latestPrevTradeDate)).ToArray());
    }

    /// <summary>
    /// Public-universe shortcut for the money payload board.
    /// </summary>
    public NavBoardSnapshot BuildMoneyLatest(FundReportSnapshot2Payload payload)
        => BuildMoneyLatest(payload, ChromeNavUniverse.Public);

    /// <summary>
    /// Money-fund snapshot board built from the payload. Unlike the non-money payload BuildLatest,
    /// this overload does not note a hot-path call.
    /// </summary>
    public NavBoardSnapshot BuildMoneyLatest(FundReportSnapshot2Payload payload, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(payload);
        return BuildSnapshotBoard(payload, isMoney: true, universe);
    }

    /// <summary>
    /// Public-universe shortcut for the money compare board.
    /// </summary>
    public NavBoardSnapshot BuildMoneyCompareEnrich(FundReportSnapshot2Payload payload)
        => BuildMoneyCompareEnrich(payload, ChromeNavUniverse.Public);

    /// <summary>
    /// Builds the same money snapshot board as the payload BuildMoneyLatest.
    /// </summary>
    public NavBoardSnapshot BuildMoneyCompareEnrich(FundReportSnapshot2Payload payload, ChromeNavUniverse universe)
    {
        ArgumentNullException.ThrowIfNull(payload);
        return BuildSnapshotBoard(payload, isMoney: true, universe, retainAllTradeDates: true);
    }

    /// <summary>
    /// Returns an Unavailable snapshot with the not-installed title and always with no rows. A
    /// null, empty or whitespace hint falls back to the default body; any other hint is shown
    /// trimmed.
    /// </summary>
    public NavBoardSnapshot BuildUnavailable(string? hintText)
    {
        return new NavBoardSnapshot(
            NavBoardAvailability.Unavailable,
            NavBoardCopyPresenter.NavNotInstalledTitle,
            string.IsNullOrWhiteSpace(hintText) ? NavBoardCopyPresenter.NavNotInstalledBody : hintText.Trim(),
            []);
    }

    /// <summary>
    /// Reuses the unavailable layout with the read-failed text as its body, so the title stays the
    /// not-installed title.
    /// </summary>
    public NavBoardSnapshot BuildLocalReadFailure()
        => BuildUnavailable(NavBoardCopyPresenter.NavReadFailed);

    /// <summary>
    /// Placeholder shown before a fund is chosen. The flag only switches the title and the prompt
    /// between the money and the general history texts.
    /// </summary>
    public NavBoardSnapshot BuildNoSelectedFund(bool isMoneyHistory = false)
    {
        return new NavBoardSnapshot(
            NavBoardAvailability.Unavailable,
            isMoneyHistory ? NavBoardCopyPresenter.MoneyHistory : NavBoardCopyPresenter.HistoryNav,
            isMoneyHistory ? NavBoardCopyPresenter.SelectMoneyForHistory : NavBoardCopyPresenter.SelectFundForHistory,
            []);
    }

    /// <summary>
    /// A blank fund code throws before anything is built. History rows keep the caller's order and
    /// are numbered by position from 1; nothing is sorted or filtered. An empty list gives an Empty
    /// snapshot that still carries the fund header.
    /// </summary>
    public NavBoardSnapshot BuildHistory(string fundCode, string? fundName, IReadOnlyList<FundNavHistoryRow> rows)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(fundCode);
        ArgumentNullException.ThrowIfNull(rows);

        var headerText = BuildHistoryHeader(NavBoardCopyPresenter.HistoryNav, fundCode, fundName);
        if (rows.Count == 0)
        {
            return new NavBoardSnapshot(NavBoardAvailability.Empty, headerText, NavBoardCopyPresenter.HistoryMissingForFund, []);
        }

        return new NavBoardSnapshot(
            NavBoardAvailability.Ready,
            headerText,
            NavBoardCopyPresenter.HistoryLoadedLocal,
            rows.Select((row, index) => BuildHistoryRow(row, fundName, index + 1)).ToArray());
    }

    /// <summary>
    /// Money counterpart of BuildHistory. It uses the same validation, order, numbering and empty
    /// handling, with the money history title and the money loaded label.
    /// </summary>
    public NavBoardSnapshot BuildMoneyHistory(string fundCode, string? fundName, IReadOnlyList<FundMoneyNavHistoryRow> rows)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(fundCode);
        ArgumentNullException.ThrowIfNull(rows);

        var headerText = BuildHistoryHeader(NavBoardCopyPresenter.MoneyHistory, fundCode, fundName);
        if (rows.Count == 0)
        {
            return new NavBoardSnapshot(NavBoardAvailability.Empty, headerText, NavBoardCopyPresenter.HistoryMissingForFund, []);
        }

        return new NavBoardSnapshot(
            NavBoardAvailability.Ready,
            headerText,
            NavBoardCopyPresenter.MoneyHistoryLoadedLocal,
            rows.Select((row, index) => BuildMoneyHistoryRow(row, fundName, index + 1)).ToArray());
    }

    /// <summary>
    /// Shared builder for both payload boards, running a fixed sequence. It builds the candidates,
    /// applies the universe date filter, takes the date anchors, ranks every period inside each
    /// main-type group, ranks every period across all candidates, then sorts and formats. Ranks
    /// live in each candidate's TypeRanks and AllRanks dictionaries, which BuildSnapshotRow reads,
    /// so both rank phases must finish before rows are built.
    /// </summary>
    private NavBoardSnapshot BuildSnapshotBoard(
        FundReportSnapshot2Payload payload,
        bool isMoney,
        ChromeNavUniverse universe,
        bool retainAllTradeDates = false)
    {
        // Candidates are already limited to items with a positive trade date whose money
        // classification matches isMoney.
        var candidates = CreateSnapshotCandidates(payload, isMoney);
        if (candidates.Count == 0)
        {
            return BuildEmpty(isMoney ? NavBoardCopyPresenter.MoneyNavEmpty : NavBoardCopyPresenter.LatestNavEmpty);
        }

        // Collective and Private universes drop funds older than the minimum trade date before
        // anything is ranked, so stale funds never count toward the rank totals.
        var performance = universe is ChromeNavUniverse.Collective or ChromeNavUniverse.Private;
        if (performance)
        {
            var minTradeDate = StartupBoardLifecycleFilter.MinTradeDateYyyymmddForQsSm();
            candidates = candidates.Where(candidate => candidate.TradeDate >= minTradeDate).ToArray();
        }
        // Rechecked after filtering because Max below throws on an empty sequence.
        if (candidates.Count == 0)
        {
            return BuildEmpty(isMoney ? NavBoardCopyPresenter.MoneyNavEmpty : NavBoardCopyPresenter.LatestNavEmpty);
        }

        // Same anchor logic as the local latest board. Here the anchors also gate the Day rank
        // inside AssignRanks and AssignAllRanks.
        var latestTradeDate = candidates.Max(static candidate => candidate.TradeDate);
        var latestPrevTradeDate = BoardDateAnchorCalculator.ResolveMajorityPrevTradeDate(
            latestTradeDate,
            candidates.Select(static candidate => (tradeDate: candidate.TradeDate, prevTradeDate: candidate.PrevTradeDate)));

        // Groups by MainTypeGroup, which falls back to the Unclassified text when the main type is
        // blank. Funds without a type are therefore ranked together rather than skipped.
        foreach (var group in candidates.GroupBy(static candidate => candidate.MainTypeGroup, StringComparer.Ordinal))
        {
            // Only the Day pass receives the anchors and isMoney, which makes IsRankEligible use
            // the sortable checks. Every other period ranks any candidate whose value is present.
            // Money funds rank the day by MoneyDayMetric; other funds rank it by DayRisePercent.
            AssignRanks(
                group,
                ComparePeriod.Day,
                isMoney ? candidate => candidate.MoneyDayMetric : candidate => candidate.DayRisePercent,
                latestTradeDate,
                latestPrevTradeDate,
                isMoney);
            // The longer periods rank on the payload's period values as given, highest first, with
            // no date anchor check.
            AssignRanks(
                group,
                ComparePeriod.Week,
                candidate => candidate.WeekValue);
            AssignRanks(
                group,
                ComparePeriod.Month,
                candidate => candidate.MonthValue);
            AssignRanks(
                group,
                ComparePeriod.Quarter,
                candidate => candidate.QuarterValue);
            AssignRanks(
                group,
                ComparePeriod.HalfYear,
                candidate => candidate.HalfYearValue);
            AssignRanks(
                group,
                ComparePeriod.Year,
                candidate => candidate.YearValue);
            AssignRanks(
                group,
                ComparePeriod.ThisYear,
                candidate => candidate.ThisYearValue);
            AssignRanks(
                group,
                ComparePeriod.TwoYear,
                candidate => candidate.TwoYearValue);
            AssignRanks(
                group,
                ComparePeriod.ThreeYear,
                candidate => candidate.ThreeYearValue);
            AssignRanks(
                group,
                ComparePeriod.FiveYear,
                candidate => candidate.FiveYearValue);
            AssignRanks(
                group,
                ComparePeriod.SinceInception,
                candidate => candidate.SinceInceptionValue);
        }

        // The whole-board passes use the same eligibility and selectors as the group passes. For
        // each period, a fund's AllRank.Count is therefore at least its TypeRank.Count.
        AssignAllRanks(
            candidates,
            ComparePeriod.Day,
            isMoney ? candidate => candidate.MoneyDayMetric : candidate => candidate.DayRisePercent,
            latestTradeDate,
            latestPrevTradeDate,
            isMoney);
        AssignAllRanks(
            candidates,
            ComparePeriod.Week,
            candidate => candidate.WeekValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.Month,
            candidate => candidate.MonthValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.Quarter,
            candidate => candidate.QuarterValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.HalfYear,
            candidate => candidate.HalfYearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.Year,
            candidate => candidate.YearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.ThisYear,
            candidate => candidate.ThisYearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.TwoYear,
            candidate => candidate.TwoYearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.ThreeYear,
            candidate => candidate.ThreeYearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.FiveYear,
            candidate => candidate.FiveYearValue);
        AssignAllRanks(
            candidates,
            ComparePeriod.SinceInception,
            candidate => candidate.SinceInceptionValue);

        // There are four orderings. Money on Collective or Private: trade date, then
        // MoneySortMetric, then code. Money on Public: sortable rows first, then MoneySortMetric
        // ahead of trade date, then code. Non-money on Collective or Private: trade date, day
        // percent, then code. Non-money on Public: the same sortable-first and 999 priority scheme
        // as the local latest board, using the precomputed MainTypePriority.
        var ordered = isMoney
            ? performance
                ? candidates
                    .OrderByDescending(static candidate => candidate.TradeDate)
                    .ThenByDescending(static candidate => candidate.MoneySortMetric)
                    .ThenBy(static candidate => candidate.FundCode, StringComparer.Ordinal)
                : candidates
                    .OrderByDescending(candidate => IsMoneySortable(candidate, latestTradeDate, latestPrevTradeDate))
                    .ThenByDescending(static candidate => candidate.MoneySortMetric)
                    .ThenByDescending(static candidate => candidate.TradeDate)
                    .ThenBy(static candidate => candidate.FundCode, StringComparer.Ordinal)
            : performance
                ? candidates
                    .OrderByDescending(static candidate => candidate.TradeDate)
                    .ThenByDescending(static candidate => candidate.DayRisePercent)
                    .ThenBy(static candidate => candidate.FundCode, StringComparer.Ordinal)
                : candidates
                    .OrderByDescending(candidate => IsLatestSortable(candidate, latestTradeDate, latestPrevTradeDate))
                    .ThenBy(candidate => IsLatestSortable(candidate, latestTradeDate, latestPrevTradeDate)
                        ? candidate.MainTypePriority
                        : 999)
                    .ThenByDescending(static candidate => candidate.TradeDate)
                    .ThenByDescending(static candidate => candidate.DayRisePercent)
                    .ThenBy(static candidate => candidate.FundCode, StringComparer.Ordinal);

        // The header shows the newest trade date. Each row's sortable flag is recomputed with the
        // money or non-money check that gated its Day rank.
        return new NavBoardSnapshot(
            NavBoardAvailability.Ready,
            FormatTradeDate(latestTradeDate),
            isMoney ? NavBoardCopyPresenter.MoneyNavLoadedOnline : NavBoardCopyPresenter.LatestNavLoadedOnline,
            ordered.Select((candidate, index) => BuildSnapshotRow(
                candidate,
                index + 1,
                isMoney,
                isDayCompareSortable: isMoney
                    ? IsMoneySortable(candidate, latestTradeDate, latestPrevTradeDate)
                    : IsLatestSortable(candidate, latestTradeDate, latestPrevTradeDate))).ToArray());
    }

    /// <summary>
    /// Creates one candidate per payload item that has a positive trade date, is not hidden by
    /// StartupBoardLifecycleFilter.ShouldHide, and whose money classification matches isMoney.
    /// Candidates keep payload order; sorting happens later. F2 and F3 feed both the NAV columns
    /// and the money metrics, so LatestNav equals MoneyDayMetric and AccNav equals MoneySortMetric.
    /// </summary>
    private static IReadOnlyList<SnapshotBoardCandidate> CreateSnapshotCandidates(FundReportSnapshot2Payload payload, bool isMoney)
    {
        var result = new List<SnapshotBoardCandidate>();
        foreach (var item in payload.Items)
        {
            if (item.TradeDate <= 0 || StartupBoardLifecycleFilter.ShouldHide(item, isMoney) || IsMoneyFund(item) != isMoney)
            {
                continue;
            }

            // The candidate's InvestType holds this resolved main type, not the raw item type. The
            // raw FundStyle is kept, normalized, as InvestStyle.
            var mainType = ResolveMainType(item.InvestType, item.FundStyle);
            // Day change and day percent are derived once per item here. CalculateDailyMetrics
            // decides which price pair is used.
            CalculateDailyMetrics(item, out var dayRiseValue, out var dayRisePercent);
            result.Add(new SnapshotBoardCandidate
            {
                FundCode = item.FundCode,
                FundName = item.FundName,
                InvestType = mainType,
                InvestStyle = DisplayTextNormalizer.NormalizeOrNull(item.FundStyle) ?? string.Empty,
                MainTypeGroup = string.IsNullOrWhiteSpace(mainType) ? NavBoardCopyPresenter.Unclassified : mainType,
                MainTypePriority = ResolveMainTypePriority(mainType),
                TradeDate = item.TradeDate,
                PrevTradeDate = item.PrevTradeDate,
                LatestNav = item.F2,
                AccNav = item.F3,
                PrevNav = item.PrevF2,
                PrevAccNav = item.PrevF3,
                DayRiseValue = dayRiseValue,
                DayRisePercent = dayRisePercent,
                MoneyDayMetric = item.F2,
                MoneySortMetric = item.F3,
                WeekValue = item.Week,
                MonthValue = item.Month,
                QuarterValue = item.Quarter,
                HalfYearValue = item.HalfYear,
                YearValue = item.Year,
                ThisYearValue = item.ThisYear,
                TwoYearValue = item.TwoYear,
                ThreeYearValue = item.ThreeYear,
                FiveYearValue = item.FiveYear,
                SinceInceptionValue = item.SinceInception,
                WeekPeerRank = item.WeekPeerRank,
                WeekPeerTotal = item.WeekPeerTotal,
                MonthPeerRank = item.MonthPeerRank,
                MonthPeerTotal = item.MonthPeerTotal
            });
        }

        return result;
    }

    /// <summary>
    /// Both outputs stay null when nothing usable exists. With F2 and a nonzero PrevF2, the plain
    /// F2 difference is used when the F8 pair is unusable or ShouldPreferLatestNav picks F2.
    /// Otherwise the F8 ratio gives the percent and is scaled onto PrevF2 for the value. Without a
    /// usable F2 pair, R times 100 gives only the percent, and the value stays null.
    /// </summary>
    private static void CalculateDailyMetrics(
        FundReportSnapshot2Item item,
        out decimal? dayRiseValue,
        out decimal? dayRisePercent)
    {
        dayRiseValue = null;
        dayRisePercent = null;

        if (item.F2.HasValue
            && item.PrevF2.HasValue
            && item.PrevF2.Value != 0m)
        {
            if (item.F8.HasValue
                && item.PrevF8.HasValue
                && item.PrevF8.Value != 0m
                && ShouldPreferLatestNav(item.F2, item.F8, item.PrevF2, item.PrevF8))
            {
                // Example: F2 1.02 and PrevF2 1.00 give a value of 0.02 and a percent of 0.02 ×
                // 100 / 1.00 = 2.
                dayRiseValue = item.F2.Value - item.PrevF2.Value;
                dayRisePercent = dayRiseValue.Value * 100m / item.PrevF2.Value;
                return;
            }

            if (item.F8.HasValue
                && item.PrevF8.HasValue
                && item.PrevF8.Value != 0m)
            {
                // Example: PrevF8 2.00 and F8 2.02 give a ratio of 0.01, so the percent is 1. With
                // PrevF2 1.50 the value is 0.01 × 1.50 = 0.015, which keeps the F2 scale while the
                // percent follows F8.
                var ratio = (item.F8.Value - item.PrevF8.Value) / item.PrevF8.Value;
                dayRisePercent = ratio * 100m;
                dayRiseValue = ratio * item.PrevF2.Value;
                return;
            }

            // Reached when F8 or PrevF8 is missing or PrevF8 is zero, leaving the F2 pair as the
            // only source.
            dayRiseValue = item.F2.Value - item.PrevF2.Value;
            dayRisePercent = dayRiseValue.Value * 100m / item.PrevF2.Value;
            return;
        }

        // R is treated as a fraction, so an R of 0.015 becomes a percent of 1.5.
        if (item.R.HasValue)
        {
            dayRisePercent = item.R.Value * 100m;
        }
    }

    /// <summary>
    /// Decides whether the F2 pair overrides the F8 pair. It returns false without a usable nav
    /// pair and true when the adjusted pair is unusable. It also returns true when exactly one
    /// adjusted value has a magnitude of 10 or more, for example 9.80 then 10.50. Finally, it
    /// returns true when the two day percents differ by more than 20 points while the plain percent
    /// stays under 20 in magnitude. Example: nav 1.00 to 1.01 is 1 percent and adjusted 1.00 to
    /// 1.30 is 30 percent; the 29-point gap with a 1 percent plain move selects F2.
    /// </summary>
    private static bool ShouldPreferLatestNav(decimal? nav, decimal? adjNav, decimal? prevNav, decimal? prevAdjNav)
    {
        if (!nav.HasValue || !prevNav.HasValue || prevNav.Value == 0m)
        {
            return false;
        }
        if (!adjNav.HasValue || !prevAdjNav.HasValue || prevAdjNav.Value == 0m)
        {
            return true;
        }

        var absAdj = Math.Abs(adjNav.Value);
        var absPrevAdj = Math.Abs(prevAdjNav.Value);
        // && binds tighter than ||, so this reads as (adj ≥ 10 and prev < 10) or (prev ≥ 10 and
        // adj < 10).
        if (absAdj >= 10m && absPrevAdj < 10m || absPrevAdj >= 10m && absAdj < 10m)
        {
            return true;
        }

        var adjPct = (adjNav.Value - prevAdjNav.Value) / prevAdjNav.Value * 100m;
        var latestPct = (nav.Value - prevNav.Value) / prevNav.Value * 100m;
        if (Math.Abs(adjPct - latestPct) > 20m && Math.Abs(latestPct) < 20m)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ranks eligible candidates by the selected value, highest first, breaking ties by ordinal
    /// fund code. Each gets a 1-based RankValue whose Count is the number of eligible candidates in
    /// source. Ineligible candidates get no entry for the period, which FormatRank turns into empty
    /// text. Example: eligible values 5, 3 and 3 with codes C, A and B rank C 1/3, A 2/3 and B 3/3.
    /// </summary>
    private static void AssignRanks(
        IEnumerable<SnapshotBoardCandidate> source,
        ComparePeriod period,
        Func<SnapshotBoardCandidate, decimal?> selector,
        int latestTradeDate = 0,
        int? latestPrevTradeDate = null,
        bool isMoney = false)
    {
        var eligible = source
            .Where(candidate => IsRankEligible(candidate, period, selector, latestTradeDate, latestPrevTradeDate, isMoney))
            .OrderByDescending(candidate => selector(candidate))
            .ThenBy(candidate => candidate.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].TypeRanks[period] = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// Same procedure as AssignRanks, but it writes into AllRanks and is called with the whole
    /// candidate list instead of one group.
    /// </summary>
    private static void AssignAllRanks(
        IEnumerable<SnapshotBoardCandidate> source,
        ComparePeriod period,
        Func<SnapshotBoardCandidate, decimal?> selector,
        int latestTradeDate = 0,
        int? latestPrevTradeDate = null,
        bool isMoney = false)
    {
        var eligible = source
            .Where(candidate => IsRankEligible(candidate, period, selector, latestTradeDate, latestPrevTradeDate, isMoney))
            .OrderByDescending(candidate => selector(candidate))
            .ThenBy(candidate => candidate.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].AllRanks[period] = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// For the Day period with a positive latestTradeDate, eligibility is the anchor-based sortable
    /// check for money or non-money funds, and the selector's value is not consulted. Any other
    /// period, or a Day call with latestTradeDate 0, only requires the selected value to be
    /// present.
    /// </summary>
    private static bool IsRankEligible(
        SnapshotBoardCandidate candidate,
        ComparePeriod period,
        Func<SnapshotBoardCandidate, decimal?> selector,
        int latestTradeDate,
        int? latestPrevTradeDate,
        bool isMoney)
    {
        if (period == ComparePeriod.Day && latestTradeDate > 0)
        {
            return isMoney
                ? IsMoneySortable(candidate, latestTradeDate, latestPrevTradeDate)
                : IsLatestSortable(candidate, latestTradeDate, latestPrevTradeDate);
        }

        return selector(candidate).HasValue;
    }

    /// <summary>
    /// Runs the rise rate and rise value through FundDayRiseRateResolver using the unit NAV pair.
    /// The original record instance is returned when both values come back unchanged. Otherwise a
    /// with-expression yields a copy carrying the resolved values, leaving the input row untouched.
    /// </summary>
    private static FundLatestSnapshotRow HealLatestRiseFields(FundLatestSnapshotRow row)
    {
        var riseRate = FundDayRiseRateResolver.ResolveScaled(row.RiseRate, row.UnitNav, row.PrevUnitNav);
        var riseValue = FundDayRiseRateResolver.ResolveRiseValue(row.RiseValue, row.UnitNav, row.PrevUnitNav);
        return riseRate == row.RiseRate && riseValue == row.RiseValue
            ? row
            : row with { RiseRate = riseRate, RiseValue = riseValue };
    }

    /// <summary>
    /// A candidate is day-sortable when it traded on the latest date, its previous trade date
    /// equals the anchor, and it has a day percent. Its main type must also have a known priority
    /// (not -1), and its day move must lie within ±20 percent. Example: a 25 percent jump on the
    /// latest date is kept out of the day ranks and sorted among the unsortable rows.
    /// </summary>
    private static bool IsLatestSortable(SnapshotBoardCandidate candidate, int latestTradeDate, int? latestPrevTradeDate)
    {
        return candidate.TradeDate == latestTradeDate
            && candidate.PrevTradeDate.HasValue
            && latestPrevTradeDate.HasValue
            && candidate.PrevTradeDate.Value == latestPrevTradeDate.Value
            && candidate.DayRisePercent.HasValue
            && candidate.MainTypePriority >= 0
            && Math.Abs(candidate.DayRisePercent.Value) <= 20m;
    }

    /// <summary>
    /// Row counterpart of the candidate check. RiseRate here is scaled by 1_000_000, as
    /// FormatPercent shows, so the bound of 20_000_000 is the same ±20 percent limit. The rate is
    /// resolved again from the NAV pair, and the priority is computed from the raw type and style.
    /// </summary>
    private static bool IsLatestSortable(FundLatestSnapshotRow row, int latestTradeDate, int? latestPrevTradeDate)
    {
        var riseRate = FundDayRiseRateResolver.ResolveScaled(row.RiseRate, row.UnitNav, row.PrevUnitNav);
        return row.TradeDate == latestTradeDate
            && row.PrevTradeDate.HasValue
            && latestPrevTradeDate.HasValue
            && row.PrevTradeDate.Value == latestPrevTradeDate.Value
            && riseRate.HasValue
            && ResolveMainTypePriority(ResolveMainType(row.InvestType, row.InvestStyle)) >= 0
            && Math.Abs(riseRate.Value) <= 20_000_000L;
    }

    /// <summary>
    /// Money funds only need the latest trade date, the matching previous-date anchor and a
    /// MoneySortMetric. There is no magnitude bound and no type check.
    /// </summary>
    private static bool IsMoneySortable(SnapshotBoardCandidate candidate, int latestTradeDate, int? latestPrevTradeDate)
    {
        return candidate.TradeDate == latestTradeDate
            && candidate.PrevTradeDate.HasValue
            && latestPrevTradeDate.HasValue
            && candidate.PrevTradeDate.Value == latestPrevTradeDate.Value
            && candidate.MoneySortMetric.HasValue;
    }

    /// <summary>
    /// Rank text requires a day-sortable row with both ranks present; otherwise the empty
    /// placeholder is shown. Example: TypeRank 3 of 40 and AllRank 12 of 500 render as 3/40 12/500.
    /// </summary>
    private static NavBoardRow BuildLatestRow(
        LatestBoardRankCarrier carrier,
        int index,
        bool isDayCompareSortable)
    {
        var row = carrier.Row;
        var categoryRankText = isDayCompareSortable
            && carrier.TypeRank is not null
            && carrier.AllRank is not null
                ? $"{carrier.TypeRank.Order}/{carrier.TypeRank.Count} {carrier.AllRank.Order}/{carrier.AllRank.Count}"
                : NavBoardCopyPresenter.EmptyText;
        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = row.FundCode,
            Name = Pick(row.FundName, row.FundCode),
            InvestType = Pick(row.InvestType, Pick(row.InvestStyle, NavBoardCopyPresenter.Unclassified)),
            InvestStyle = Pick(row.InvestStyle, NavBoardCopyPresenter.Unclassified),
            LatestDate = FormatTradeDate(row.TradeDate),
            LatestNav = FormatScaled(row.UnitNav, "0.0000"),
            AccNav = FormatScaled(row.AccNav, "0.0000"),
            PrevDate = row.PrevTradeDate is > 19000101 ? FormatTradeDate(row.PrevTradeDate.Value) : NavBoardCopyPresenter.EmptyText,
            PrevNav = FormatScaled(row.PrevUnitNav, "0.0000"),
            PrevAccNav = FormatScaled(row.PrevAccNav, "0.0000"),
            RiseText = FormatScaled(row.RiseValue, "0.0000"),
            RisePctText = FormatPercent(row.RiseRate),
            IsDayCompareSortable = isDayCompareSortable,
            CategoryRankText = categoryRankText
        };
    }

    private static NavBoardRow BuildLatestRow(FundLatestSnapshotRow row, int index, bool isDayCompareSortable)
        => BuildLatestRow(new LatestBoardRankCarrier(row), index, isDayCompareSortable);

    /// <summary>
    /// Money rows always show the money type and the cash-management style. Ranks are shown
    /// whenever both are present, with no sortable gate, and IsDayCompareSortable just mirrors
    /// whether Qrnhsyl has a value. Qrnhsyl values are printed with four decimals and a percent
    /// sign.
    /// </summary>
    private static NavBoardRow BuildMoneyLatestRow(
        MoneyBoardRankCarrier carrier,
        int index,
        int latestTradeDate = 0,
        int? latestPrevTradeDate = null)
    {
        var row = carrier.Row;
        var categoryRankText = carrier.TypeRank is not null && carrier.AllRank is not null
            ? $"{carrier.TypeRank.Order}/{carrier.TypeRank.Count} {carrier.AllRank.Order}/{carrier.AllRank.Count}"
            : NavBoardCopyPresenter.EmptyText;

        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = row.FundCode,
            Name = Pick(row.FundName, row.FundCode),
            InvestType = NavBoardCopyPresenter.MoneyType,
            InvestStyle = NavBoardCopyPresenter.CashManage,
            LatestDate = FormatTradeDate(row.TradeDate),
            LatestNav = FormatScaled(row.Mwfsy, "0.0000"),
            AccNav = $"{FormatScaled(row.Qrnhsyl, "0.0000")}%",
            PrevDate = row.PrevTradeDate is > 19000101 ? FormatTradeDate(row.PrevTradeDate.Value) : latestPrevTradeDate is > 0 && row.TradeDate == latestTradeDate ? FormatTradeDate(latestPrevTradeDate.Value) : NavBoardCopyPresenter.EmptyText,
            PrevNav = FormatScaled(row.PrevMwfsy, "0.0000"),
            PrevAccNav = row.PrevQrnhsyl.HasValue ? $"{FormatScaled(row.PrevQrnhsyl, "0.0000")}%" : NavBoardCopyPresenter.EmptyText,
            RiseText = FormatScaled(row.Mwfsy, "0.0000"),
            RisePctText = $"{FormatScaled(row.Qrnhsyl, "0.0000")}%",
            IsDayCompareSortable = row.Qrnhsyl.HasValue,
            CategoryRankText = categoryRankText
        };
    }

    /// <summary>
    /// Builds a row without board context. The default anchors mean the previous date never falls
    /// back, and the fresh carrier has null ranks, so the rank text is empty.
    /// </summary>
    private static NavBoardRow BuildMoneyLatestRow(FundMoneyLatestSnapshotRow row, int index)
        => BuildMoneyLatestRow(new MoneyBoardRankCarrier(row), index);

    /// <summary>
    /// History rows do not set PrevDate or the previous-value columns. They show the adjusted NAV,
    /// wrapped by FormatAdjNav, in the rise column and the empty placeholder in the percent and
    /// rank columns.
    /// </summary>
    private static NavBoardRow BuildHistoryRow(FundNavHistoryRow row, string? fundName, int index)
    {
        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = row.FundCode,
            Name = Pick(fundName, row.FundCode),
            InvestType = NavBoardCopyPresenter.HistoryNav,
            InvestStyle = NavBoardCopyPresenter.LocalFullHistory,
            LatestDate = FormatTradeDate(row.TradeDate),
            LatestNav = FormatScaled(row.UnitNav, "0.0000"),
            AccNav = FormatScaled(row.AccNav, "0.0000"),
            RiseText = NavBoardCopyPresenter.FormatAdjNav(FormatScaled(row.AdjNav, "0.0000")),
            RisePctText = NavBoardCopyPresenter.EmptyText,
            CategoryRankText = NavBoardCopyPresenter.EmptyText
        };
    }

    /// <summary>
    /// Money history rows mirror the money latest layout, without previous-day columns or ranks.
    /// </summary>
    private static NavBoardRow BuildMoneyHistoryRow(FundMoneyNavHistoryRow row, string? fundName, int index)
    {
        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = row.FundCode,
            Name = Pick(fundName, row.FundCode),
            InvestType = NavBoardCopyPresenter.MoneyType,
            InvestStyle = NavBoardCopyPresenter.CashManage,
            LatestDate = FormatTradeDate(row.TradeDate),
            LatestNav = FormatScaled(row.Mwfsy, "0.0000"),
            AccNav = $"{FormatScaled(row.Qrnhsyl, "0.0000")}%",
            RiseText = FormatScaled(row.Mwfsy, "0.0000"),
            RisePctText = $"{FormatScaled(row.Qrnhsyl, "0.0000")}%",
            CategoryRankText = NavBoardCopyPresenter.EmptyText
        };
    }

    /// <summary>
    /// Money boards append a percent sign to the accumulated columns and fill the rise columns from
    /// MoneyDayMetric and MoneySortMetric, falling back to LatestNav and AccNav when those are
    /// null. Day rank text appears only for day-sortable rows. Week and Month prefer the payload's
    /// peer ranks, while Quarter onward show the computed type and all ranks.
    /// </summary>
    private static NavBoardRow BuildSnapshotRow(
        SnapshotBoardCandidate candidate,
        int index,
        bool isMoney,
        bool isDayCompareSortable)
    {
        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = candidate.FundCode,
            Name = candidate.FundName,
            InvestType = candidate.InvestType,
            InvestStyle = candidate.InvestStyle,
            LatestDate = FormatTradeDate(candidate.TradeDate),
            LatestNav = FormatDecimal(candidate.LatestNav, "0.0000"),
            AccNav = isMoney ? AppendPercent(FormatDecimal(candidate.AccNav, "0.0000")) : FormatDecimal(candidate.AccNav, "0.0000"),
            PrevDate = candidate.PrevTradeDate is > 19000101 ? FormatTradeDate(candidate.PrevTradeDate.Value) : NavBoardCopyPresenter.EmptyText,
            PrevNav = FormatDecimal(candidate.PrevNav, "0.0000"),
            PrevAccNav = isMoney ? AppendPercent(FormatDecimal(candidate.PrevAccNav, "0.0000")) : FormatDecimal(candidate.PrevAccNav, "0.0000"),
            RiseText = isMoney ? FormatDecimal(candidate.MoneyDayMetric ?? candidate.LatestNav, "0.0000") : FormatDecimal(candidate.DayRiseValue, "0.0000"),
            RisePctText = isMoney ? AppendPercent(FormatDecimal(candidate.MoneySortMetric ?? candidate.AccNav, "0.0000")) : FormatPercent(candidate.DayRisePercent),
            IsDayCompareSortable = isDayCompareSortable,
            CategoryRankText = isDayCompareSortable
                ? FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.Day)
                : NavBoardCopyPresenter.EmptyText,
            WeekRiseText = FormatCompareValue(candidate.WeekValue, isMoney),
            WeekRankText = FormatPeerAndAllRank(candidate.WeekPeerRank, candidate.WeekPeerTotal, candidate.TypeRanks, candidate.AllRanks, ComparePeriod.Week),
            MonthRiseText = FormatCompareValue(candidate.MonthValue, isMoney),
            MonthRankText = FormatPeerAndAllRank(candidate.MonthPeerRank, candidate.MonthPeerTotal, candidate.TypeRanks, candidate.AllRanks, ComparePeriod.Month),
            QuarterRiseText = FormatCompareValue(candidate.QuarterValue, isMoney),
            QuarterRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.Quarter),
            HalfYearRiseText = FormatCompareValue(candidate.HalfYearValue, isMoney),
            HalfYearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.HalfYear),
            YearRiseText = FormatCompareValue(candidate.YearValue, isMoney),
            YearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.Year),
            ThisYearRiseText = FormatCompareValue(candidate.ThisYearValue, isMoney),
            ThisYearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.ThisYear),
            TwoYearRiseText = FormatCompareValue(candidate.TwoYearValue, isMoney),
            TwoYearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.TwoYear),
            ThreeYearRiseText = FormatCompareValue(candidate.ThreeYearValue, isMoney),
            ThreeYearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.ThreeYear),
            FiveYearRiseText = FormatCompareValue(candidate.FiveYearValue, isMoney),
            FiveYearRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.FiveYear),
            SinceInceptionRiseText = FormatCompareValue(candidate.SinceInceptionValue, isMoney),
            SinceInceptionRankText = FormatRank(candidate.TypeRanks, candidate.AllRanks, ComparePeriod.SinceInception)
        };
    }

    /// <summary>
    /// An empty board carries the given text as its header and the no-records text as its status,
    /// with no rows.
    /// </summary>
    private static NavBoardSnapshot BuildEmpty(string headerText)
    {
        return new NavBoardSnapshot(NavBoardAvailability.Empty, headerText, NavBoardCopyPresenter.PacketNoRecords, []);
    }

    /// <summary>
    /// Trims both parts and falls back to the code when the name is blank. Example: title T, code "
    /// ABC " and no name give T / ABC ABC.
    /// </summary>
    private static string BuildHistoryHeader(string title, string fundCode, string? fundName)
    {
        var normalizedName = string.IsNullOrWhiteSpace(fundName) ? fundCode.Trim() : fundName.Trim();
        return $"{title} / {fundCode.Trim()} {normalizedName}";
    }

    /// <summary>
    /// Splits a yyyymmdd integer by division: year is value / 10000, month is (value / 100) % 100,
    /// and day is value % 100. A year before 1900, or a month or day outside 1–12 or 1–31, makes
    /// the method print the raw integer instead, so 0 prints as 0.
    /// </summary>
    private static string FormatTradeDate(int tradeDate)
    {
        var year = tradeDate / 10000;
        var month = (tradeDate / 100) % 100;
        var day = tradeDate % 100;
        if (year < 1900 || month is < 1 or > 12 || day is < 1 or > 31)
        {
            return tradeDate.ToString(CultureInfo.InvariantCulture);
        }

        return new DateTime(year, month, day).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Null becomes the empty placeholder. Otherwise the decimal division is done before formatting
    /// with the given pattern and the invariant culture.
    /// </summary>
    private static string FormatScaled(long? value, string format)
    {
        if (!value.HasValue)
        {
            return NavBoardCopyPresenter.EmptyText;
        }

        return (value.Value / 1_000_000m).ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Scaled values are percents after dividing by 1_000_000. For example, 100_000 shows as
    /// 0.10%, while 2_500_000 shows as 2.50%.
    /// </summary>
    private static string FormatPercent(long? value)
    {
        if (!value.HasValue)
        {
            return NavBoardCopyPresenter.EmptyText;
        }

        // Example: 2_500_000 / 1_000_000 gives 2.5, printed as 2.50%.
        var percent = value.Value / 1_000_000m;

        // The interpolation formats with the current culture, unlike FormatScaled and
        // FormatDecimal, which pass the invariant culture.
        return $"{percent:0.00}%";
    }

    /// <summary>
    /// Decimal percents are already in percent units, so 1.5 prints as 1.50% without rescaling.
    /// </summary>
    private static string FormatPercent(decimal? value)
    {
        return value.HasValue ? $"{value.Value:0.00}%" : NavBoardCopyPresenter.EmptyText;
    }

    /// <summary>
    /// Formats with the invariant culture; null becomes the empty placeholder.
    /// </summary>
    private static string FormatDecimal(decimal? value, string format)
    {
        return value.HasValue ? value.Value.ToString(format, CultureInfo.InvariantCulture) : NavBoardCopyPresenter.EmptyText;
    }

    /// <summary>
    /// Non-money period values are fractions multiplied by 100 for display, so 0.0523 shows as
    /// 5.23%. Money values are printed as given, with four decimals and no percent sign.
    /// </summary>
    private static string FormatCompareValue(decimal? value, bool isMoney)
    {
        if (!value.HasValue)
        {
            return NavBoardCopyPresenter.EmptyText;
        }

        return isMoney
            ? value.Value.ToString("0.0000", CultureInfo.InvariantCulture)
            : $"{value.Value * 100m:0.00}%";
    }

    /// <summary>
    /// Needs an entry in both dictionaries. A fund that is ranked only across the board, or only
    /// within its group, shows the empty placeholder.
    /// </summary>
    private static string FormatRank(
        IReadOnlyDictionary<ComparePeriod, RankValue> typeRanks,
        IReadOnlyDictionary<ComparePeriod, RankValue> allRanks,
        ComparePeriod period)
    {
        return typeRanks.TryGetValue(period, out var typeRank) && allRanks.TryGetValue(period, out var allRank)
            ? $"{typeRank.Order}/{typeRank.Count} {allRank.Order}/{allRank.Count}"
            : NavBoardCopyPresenter.EmptyText;
    }

    /// <summary>
    /// The category part prefers the payload's peer rank when it has a rank and a positive total;
    /// otherwise it uses the computed type rank. The all-board rank is appended when present, but
    /// without a category part the result is the empty placeholder even if an all rank exists.
    /// Example: peer 5 of 0 is ignored, so a computed type rank of 2/8 and an all rank of 9/60 give
    /// 2/8 9/60.
    /// </summary>
    private static string FormatPeerAndAllRank(
        int? peerRank,
        int? peerTotal,
        IReadOnlyDictionary<ComparePeriod, RankValue> typeRanks,
        IReadOnlyDictionary<ComparePeriod, RankValue> allRanks,
        ComparePeriod period)
    {
        string? categoryRank = null;
        if (peerRank.HasValue && peerTotal is > 0)
        {
            categoryRank = $"{peerRank}/{peerTotal}";
        }
        else if (typeRanks.TryGetValue(period, out var typeRank))
        {
            categoryRank = $"{typeRank.Order}/{typeRank.Count}";
        }

        var allRank = allRanks.TryGetValue(period, out var allRankValue)
            ? $"{allRankValue.Order}/{allRankValue.Count}"
            : null;
        if (!string.IsNullOrWhiteSpace(categoryRank) && !string.IsNullOrWhiteSpace(allRank))
        {
            return $"{categoryRank} {allRank}";
        }
        if (!string.IsNullOrWhiteSpace(categoryRank))
        {
            return categoryRank;
        }
        return NavBoardCopyPresenter.EmptyText;
    }

    /// <summary>
    /// Skips the percent sign for the empty placeholder, so a missing value never renders as a bare
    /// sign.
    /// </summary>
    private static string AppendPercent(string value)
        => value == NavBoardCopyPresenter.EmptyText ? value : value + "%";

    /// <summary>
    /// Returns the trimmed value, or the fallback unchanged when the value is null, empty or
    /// whitespace.
    /// </summary>
    private static string Pick(string? value, string fallback)
        => string.IsNullOrWhiteSpace(value) ? fallback : value.Trim();

    /// <summary>
    /// A fund counts as money when its normalized type equals the money type text or its normalized
    /// style equals either cash text. Matching is exact and ordinal.
    /// </summary>
    private static bool IsMoneyFund(FundReportSnapshot2Item item)
    {
        var investType = DisplayTextNormalizer.NormalizeOrNull(item.InvestType);
        var investStyle = DisplayTextNormalizer.NormalizeOrNull(item.FundStyle);
        return (string.Equals(investType, NavBoardCopyPresenter.MoneyType, StringComparison.Ordinal)
                || string.Equals(investStyle, NavBoardCopyPresenter.CashType, StringComparison.Ordinal)
                || string.Equals(investStyle, NavBoardCopyPresenter.CashManage, StringComparison.Ordinal));
    }

    /// <summary>
    /// Generic wrapper types such as MIVAREL, LOF and open-ended defer to the fund style when one
    /// exists. Either field reading REITS maps to "Reits" regardless of case.
    /// </summary>
    private static string ResolveMainType(string? investType, string? fundStyle)
    {
        var normalizedInvestType = DisplayTextNormalizer.NormalizeOrNull(investType);
        var normalizedFundStyle = DisplayTextNormalizer.NormalizeOrNull(fundStyle);
        // A null type counts as generic, so a missing type with a present style returns the style.
        // The generic check runs before the REITS check, so a generic type with the style reits
        // returns the normalized style text, not Reits.
        if (IsGenericMainType(normalizedInvestType) && !string.IsNullOrWhiteSpace(normalizedFundStyle))
        {
            return normalizedFundStyle;
        }

        if (string.Equals(normalizedInvestType, "REITS", StringComparison.OrdinalIgnoreCase)
            || string.Equals(normalizedFundStyle, "REITS", StringComparison.OrdinalIgnoreCase))
        {
            return "Reits";
        }

        // A non-generic type wins. Unclassified is returned only when both fields normalize to
        // null.
        return normalizedInvestType
            ?? normalizedFundStyle
            ?? NavBoardCopyPresenter.Unclassified;
    }

    /// <summary>
    /// Checks run in order and the first match wins, giving 0 to 7. Anything unmatched, including
    /// an empty type, returns -1, which keeps the fund out of day sorting and ranking. Text checks
    /// use ordinal Contains on the normalized text, while FOF, REITS and QDII are matched on
    /// upper-cased text and so ignore case. Example: a type containing both the hybrid text and FOF
    /// returns 1, because the hybrid check comes first.
    /// </summary>
    private static int ResolveMainTypePriority(string mainType)
    {
        var normalized = DisplayTextNormalizer.NormalizeOrNull(mainType) ?? string.Empty;
        var upper = normalized.ToUpperInvariant();
        if (normalized.Contains(NavBoardCopyPresenter.Stock, StringComparison.Ordinal)
            || normalized.Contains(NavBoardCopyPresenter.Index, StringComparison.Ordinal))
        {
            return 0;
        }

        if (normalized.Contains(NavBoardCopyPresenter.Hybrid, StringComparison.Ordinal))
        {
            return 1;
        }

        if (normalized.Contains(NavBoardCopyPresenter.BondShort, StringComparison.Ordinal))
        {
            return 2;
        }

        if (upper.Contains("FOF", StringComparison.Ordinal))
        {
            return 3;
        }

        if (normalized.Contains(NavBoardCopyPresenter.MoneyShort, StringComparison.Ordinal)
            || normalized.Contains(NavBoardCopyPresenter.CashShort, StringComparison.Ordinal))
        {
            return 4;
        }

        if (normalized.Contains(NavBoardCopyPresenter.AltShort, StringComparison.Ordinal))
        {
            return 5;
        }

        if (upper.Contains("REITS", StringComparison.Ordinal))
        {
            return 6;
        }

        if (upper.Contains("QDII", StringComparison.Ordinal))
        {
            return 7;
        }

        return -1;
    }

    private static bool IsGenericMainType(string? investType)
    {
        // Uses exact ordinal matches only. Null also counts as generic, so ResolveMainType can
        // fall through to the style.
        return investType is null
            || investType == NavBoardCopyPresenter.ContractOpenEnded
            || investType == NavBoardCopyPresenter.BrokerCollective
            || investType == "MIVAREL"
            || investType == "LOF"
            || investType == NavBoardCopyPresenter.MivarelLink
            || investType == NavBoardCopyPresenter.IndexType;
    }

    /// <summary>
    /// Ranks the sortable carriers of one main-type group by scaled RiseRate, highest first,
    /// breaking ties by ordinal code. Unsortable carriers keep a null TypeRank.
    /// </summary>
    private static void AssignLatestDayTypeRanks(
        IEnumerable<LatestBoardRankCarrier> source,
        int latestTradeDate,
        int? latestPrevTradeDate)
    {
        var eligible = source
            .Where(carrier => IsLatestSortable(carrier.Row, latestTradeDate, latestPrevTradeDate))
            .OrderByDescending(static carrier => carrier.Row.RiseRate)
            .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].TypeRank = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// Uses the same filter and order as the type pass, applied to the whole board, and writes
    /// AllRank.
    /// </summary>
    private static void AssignLatestDayAllRanks(
        IEnumerable<LatestBoardRankCarrier> source,
        int latestTradeDate,
        int? latestPrevTradeDate)
    {
        var eligible = source
            .Where(carrier => IsLatestSortable(carrier.Row, latestTradeDate, latestPrevTradeDate))
            .OrderByDescending(static carrier => carrier.Row.RiseRate)
            .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].AllRank = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// Ranks rows that have a Qrnhsyl value, highest first, breaking ties by ordinal code. Rows
    /// without a value keep a null TypeRank.
    /// </summary>
    private static void AssignMoneyDayTypeRanks(IEnumerable<MoneyBoardRankCarrier> source)
    {
        var eligible = source
            .Where(static carrier => carrier.Row.Qrnhsyl.HasValue)
            .OrderByDescending(static carrier => carrier.Row.Qrnhsyl)
            .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].TypeRank = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// Identical ranking to the money type pass, written to AllRank.
    /// </summary>
    private static void AssignMoneyDayAllRanks(IEnumerable<MoneyBoardRankCarrier> source)
    {
        var eligible = source
            .Where(static carrier => carrier.Row.Qrnhsyl.HasValue)
            .OrderByDescending(static carrier => carrier.Row.Qrnhsyl)
            .ThenBy(static carrier => carrier.Row.FundCode, StringComparer.Ordinal)
            .ToList();

        for (var i = 0; i < eligible.Count; i++)
        {
            eligible[i].AllRank = new RankValue(i + 1, eligible.Count);
        }
    }

    /// <summary>
    /// Lists the periods ranked on the snapshot board. They serve as keys in each candidate's
    /// TypeRanks and AllRanks dictionaries.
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
    /// Order is the 1-based position; Count is the size of the eligible set it was ranked in.
    /// </summary>
    private sealed record RankValue(int Order, int Count);

    /// <summary>
    /// Wraps a healed row with its two day ranks. The rank properties are set later by the rank
    /// passes and stay null for unsortable rows.
    /// </summary>
    private sealed class LatestBoardRankCarrier
    {
        public LatestBoardRankCarrier(FundLatestSnapshotRow row)
        {
            Row = row;
        }

        public FundLatestSnapshotRow Row { get; }
        public RankValue? TypeRank { get; set; }
        public RankValue? AllRank { get; set; }
    }

    /// <summary>
    /// Money counterpart. Both ranks are assigned from the same whole-board ranking.
    /// </summary>
    private sealed class MoneyBoardRankCarrier
    {
        public MoneyBoardRankCarrier(FundMoneyLatestSnapshotRow row)
        {
            Row = row;
        }

        public FundMoneyLatestSnapshotRow Row { get; }
        public RankValue? TypeRank { get; set; }
        public RankValue? AllRank { get; set; }
    }

    /// <summary>
    /// Per-item working record for the snapshot board. Values are fixed at creation through init,
    /// while the two rank dictionaries are filled afterwards by AssignRanks and AssignAllRanks.
    /// </summary>
    private sealed class SnapshotBoardCandidate
    {
        public string FundCode { get; init; } = string.Empty;
        public string FundName { get; init; } = string.Empty;
        /// <summary>
        /// Holds the resolved main type, not the payload's raw type.
        /// </summary>
        public string InvestType { get; init; } = string.Empty;
        public string InvestStyle { get; init; } = string.Empty;
        /// <summary>
        /// Grouping key for type ranks. It is never blank, because blank types become Unclassified.
        /// </summary>
        public string MainTypeGroup { get; init; } = string.Empty;
        /// <summary>
        /// Set to -1 when the type is not recognized, which makes IsLatestSortable return false.
        /// </summary>
        public int MainTypePriority { get; init; }
        public int TradeDate { get; init; }
        public int? PrevTradeDate { get; init; }
        public decimal? LatestNav { get; init; }
        public decimal? AccNav { get; init; }
        public decimal? PrevNav { get; init; }
        public decimal? PrevAccNav { get; init; }
        public decimal? DayRiseValue { get; init; }
        public decimal? DayRisePercent { get; init; }
        /// <summary>
        /// Payload F2, used as the money Day rank value.
        /// </summary>
        public decimal? MoneyDayMetric { get; init; }
        /// <summary>
        /// Payload F3, used for money ordering and the money sortable check.
        /// </summary>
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
        /// Peer ranks supplied by the payload for Week and Month only. FormatPeerAndAllRank prefers
        /// them over the computed type ranks.
        /// </summary>
        public int? WeekPeerRank { get; init; }
        public int? WeekPeerTotal { get; init; }
        public int? MonthPeerRank { get; init; }
        public int? MonthPeerTotal { get; init; }
        public Dictionary<ComparePeriod, RankValue> TypeRanks { get; } = [];
        public Dictionary<ComparePeriod, RankValue> AllRanks { get; } = [];
    }
}
