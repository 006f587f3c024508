/*
 * Recomputes account statistics for a fund account purely by replaying its stored deal records, so
 * every figure can be rebuilt from the deal history alone. Every figure flows from BuildSnapshot.
 * It sorts deals by trade date and DealId, folds them into cash, cumulative deposits and per-fund
 * FundAccum totals up to a cut-off date, and prices shares with a caller-supplied unit-NAV map.
 * The full Calculate overload picks a stat date and builds snapshots for that date, the previous
 * NAV day, an optional custom range and each PeriodDefs begin date, then compares them with
 * Compare and BuildFundIntervalRows. It also samples weekday dates into an equity curve with
 * per-interval flows and derives a maximum drawdown, while smaller public helpers replay the same
 * deals for share, withdrawable-cash and recent-transaction queries.
 */
namespace Mivarel.Application.Accounts;

/// <summary>
/// 按历史 COMM_ACCDEAL 重算账户统计（exe 锁定期间仍可用，与 ori 库 ACC_STAT_DATA 口径对齐）。
/// </summary>
public static class LegacyAccountStatCalculator
{
    /// <summary>
    /// Shares whose absolute size is below this are treated as zero, both when snapping balances
    /// after reductions and when deciding whether a fund still holds shares or has just been
    /// closed.
    /// </summary>
    private const decimal ShareEpsilon = 0.0000001m;
    /// <summary>
    /// Ratio bases below one cent (begin asset, fund value, period cost, cumulative deposit) make
    /// the matching percentage null instead of dividing by a near-zero amount.
    /// </summary>
    private const decimal AmountEpsilon = 0.01m;

    /// <summary>
    /// DealType codes as stored on deal records; ApplyFundDeal, ResolveDealCashFlow,
    /// ResolveFundExternalFlow and MapDealBizType all switch on these values, so any other code
    /// moves no shares, cash or flows and is listed as TYPE_ followed by its number.
    /// </summary>
    public const int DealSubscribe = 1;
    public const int DealPurchase = 2;
    public const int DealRedeem = 3;
    public const int DealConvertOut = 4;
    public const int DealConvertIn = 5;
    public const int DealDividendCash = 6;
    public const int DealDividendReinvest = 7;
    public const int DealSplit = 8;
    public const int DealTimerBuy = 9;
    public const int DealUpdateHbShare = 10;
    /// <summary>
    /// Codes 51 and 52 are the only cash-only deals (see IsCashOnlyDeal); they move cash and
    /// cumulative deposit but never fund shares.
    /// </summary>
    public const int DealDeposit = 51;
    public const int DealWithdraw = 52;
    /// <summary>
    /// Forced adjustments: 107 adds shares and takes cash, 108 removes shares and returns cash, and
    /// 109 behaves like a redemption in shares, cash, redeem totals and business type.
    /// </summary>
    public const int DealForceInc = 107;
    public const int DealForceDec = 108;
    public const int DealForceRedeem = 109;

    private static bool IsDisplayZeroShare(decimal share)
    {
        // Rounds to two decimals with midpoints away from zero: 0.004 gives 0.00 and counts as
        // zero, while 0.005 rounds to 0.01 and does not; BuildSnapshot uses this so dust balances
        // carry no market value.
        return Math.Round(share, 2, MidpointRounding.AwayFromZero) == 0m;
    }

    /// <summary>
    /// 账户内成交的最大交易日（无成交时为 0）。
    /// </summary>
    public static int GetMaxDealDate(LegacyAccountFileAccount account)
    {
        ArgumentNullException.ThrowIfNull(account);
        // Starts at 0, so an account with no deals returns 0, which callers treat as no valid date
        // through their 19000101 checks.
        var max = 0;
        foreach (var deal in account.Deals)
        {
            if (deal.TradeDate > max)
            {
                max = deal.TradeDate;
            }
        }
        return max;
    }

    /// <summary>
    /// 账户统计日口径：最新净值日优先 → 成交最大日 → 今天（旧逻辑）。
    /// 无净值日时，结果不晚于市场参考日。
    /// </summary>
    public static int ResolveEffectiveStatDate(
        int maxDealDateYyyymmdd,
        int? latestNavDateYyyymmdd,
        int? marketRefDayYyyymmdd = null)
    {
        // A valid latest NAV date wins outright, even when it is later than the market reference
        // day; the cap below applies only to the fallback dates.
        if (latestNavDateYyyymmdd is > 19000101)
        {
            return latestNavDateYyyymmdd.Value;
        }
        // Without a NAV date the last deal date is used, or today when no deal has a valid date.
        var date = maxDealDateYyyymmdd > 19000101
            ? maxDealDateYyyymmdd
            : ToYyyymmdd(DateTime.Today);
        // Example: no NAV date, last deal 20240615 and market reference 20240610 give 20240610; a
        // last deal of 20240605 with the same reference stays 20240605.
        if (marketRefDayYyyymmdd is > 19000101 && date > marketRefDayYyyymmdd.Value)
        {
            return marketRefDayYyyymmdd.Value;
        }
        return date;
    }

    /// <summary>
    /// 账户统计「对比列」历史日：<b>第一列前一净值日</b>（旧客户端 ACC_STAT_DATA 慢产 Ydate，如 20260630），
    /// 不再只用 Today-1D；其余 T-7/1M/… 保持罗盘口径。<paramref name="previousNavDate"/> 优先传入 Ydate。
    /// </summary>
    public static IReadOnlyList<int> ListComparisonAsOfDates(int statDate, int? previousNavDate = null)
    {
        // An unparseable stat date falls back to today, so every comparison date is then measured
        // from the current day.
        var baseDate = FromYyyymmdd(statDate) ?? DateTime.Today;
        var previousYmd = ToYyyymmdd(baseDate.AddDays(-1));
        // 与旧版一致：Ydate=最近有净值的交易日（如前日仅沪市有数、昨日值前日净值）
        var firstColumn = previousNavDate is > 19000101
            ? previousNavDate.Value
            : previousYmd;
        // The set drops duplicates, for instance when the previous NAV date equals the week-ago
        // date, so at most ten dates come back in ascending order. Example: stat date 20240315
        // with no previous NAV date yields 20190315, 20210315, 20220315, 20230315, 20230915,
        // 20231215, 20240101, 20240215, 20240308 and 20240314.
        var candidates = new HashSet<int> { firstColumn };
        foreach (var (_, calc) in PeriodDefs)
        {
            candidates.Add(ToYyyymmdd(calc(baseDate)));
        }
        return candidates.OrderBy(static x => x).ToList();
    }

    /// <summary>
    /// 最大回撤采样日：始终包含历史对比日（Ydate/T-1/T-7/…），再均匀补足至多 maxSampleCount 点，
    /// 避免稀疏成交（如仅 23 天）且净值序列很长时跳过昨日对比。
    /// </summary>
    public static IReadOnlyList<int> ListDrawdownSampleDates(
        LegacyAccountFileAccount account,
        int statDate,
        int? previousNavDate = null,
        int maxSampleCount = 180)
    {
        ArgumentNullException.ThrowIfNull(account);
        // An invalid stat date is replaced by today before it bounds the deal dates below.
        if (statDate < 19000101)
        {
            statDate = ToYyyymmdd(DateTime.Today);
        }

        // The pool is every comparison date plus the stat date plus each deal date in (19000101,
        // statDate]; comparison dates can lie before the first deal.
        var union = new HashSet<int>(ListComparisonAsOfDates(statDate, previousNavDate)) { statDate };
        foreach (var deal in account.Deals)
        {
            if (deal.TradeDate > 19000101 && deal.TradeDate <= statDate)
            {
                union.Add(deal.TradeDate);
            }
        }

        var sorted = union.OrderBy(static x => x).ToList();
        // A maxSampleCount under 3 disables thinning and returns the whole pool.
        if (sorted.Count <= maxSampleCount || maxSampleCount < 3)
        {
            return sorted;
        }

        // The comparison dates and stat date are always kept, so the result can exceed
        // maxSampleCount when these fixed dates alone outnumber it, in which case remaining is 0.
        var kept = new HashSet<int>(ListComparisonAsOfDates(statDate, previousNavDate)) { statDate };
        var remaining = Math.Max(0, maxSampleCount - kept.Count);
        if (remaining > 0)
        {
            var candidates = sorted.Where(d => !kept.Contains(d)).ToList();
            if (candidates.Count <= remaining)
            {
                foreach (var c in candidates)
                {
                    kept.Add(c);
                }
            }
            else
            {
                for (var i = 0; i < remaining; i++)
                {
                    // Spreads picks evenly from the first to the last candidate. With 5 candidates
                    // and remaining 3, i = 0, 1, 2 gives indexes 0, 2 and 4, and with remaining 1
                    // the divisor is clamped to 1 so only the first candidate is taken. Indexes
                    // strictly increase because there are more candidates than picks, so exactly
                    // remaining dates are added, and the long cast keeps the product out of int
                    // range.
                    var idx = (int)((long)i * (candidates.Count - 1) / Math.Max(1, remaining - 1));
                    kept.Add(candidates[idx]);
                }
            }
        }
        return kept.OrderBy(static x => x).ToList();
    }

    /// <summary>
    /// 日内权益曲线采样：自最早成交日至统计日的自然日（跳过周六日），并含统计日，至多 maxSampleCount 点。
    /// </summary>
    public static IReadOnlyList<int> ListDailyEquityDates(
        LegacyAccountFileAccount account,
        int statDate,
        int maxSampleCount = 260)
    {
        ArgumentNullException.ThrowIfNull(account);
        if (statDate < 19000101)
        {
            statDate = ToYyyymmdd(DateTime.Today);
        }

        // The axis starts at the earliest valid deal on or before the stat date; with no such deal
        // DefaultIfEmpty makes it start at the stat date itself.
        var firstDeal = account.Deals
            .Where(d => d.TradeDate > 19000101 && d.TradeDate <= statDate)
            .Select(static d => d.TradeDate)
            .DefaultIfEmpty(statDate)
            .Min();
        var beginDate = FromYyyymmdd(firstDeal);
        var endDate = FromYyyymmdd(statDate);
        // If either bound fails to parse, for example 20240230, the curve collapses to the single
        // stat date.
        if (beginDate is null || endDate is null || beginDate > endDate)
        {
            return new[] { statDate };
        }

        var axis = new List<int>();
        // Walks calendar days and drops only Saturdays and Sundays, so holidays stay on the axis.
        for (var cur = beginDate.Value.Date; cur <= endDate.Value.Date; cur = cur.AddDays(1))
        {
            if (cur.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
            {
                continue;
            }
            axis.Add(ToYyyymmdd(cur));
        }
        if (axis.Count == 0)
        {
            return new[] { statDate };
        }

        // A stat date that falls on a weekend is appended and re-sorted so the curve always ends
        // on it.
        if (!axis.Contains(statDate))
        {
            axis.Add(statDate);
            axis.Sort();
        }

        if (axis.Count <= maxSampleCount || maxSampleCount < 3)
        {
            return axis;
        }

        // Every axis date is at most the stat date, so after sorting axis[^1] is the stat date and
        // the fixed set normally holds just the first and last points; the rest are thinned evenly
        // as in ListDrawdownSampleDates.
        var kept = new HashSet<int> { axis[0], axis[^1], statDate };
        var remaining = Math.Max(0, maxSampleCount - kept.Count);
        var candidates = axis.Where(d => !kept.Contains(d)).ToList();
        if (candidates.Count <= remaining)
        {
            foreach (var c in candidates)
            {
                kept.Add(c);
            }
        }
        else
        {
            for (var i = 0; i < remaining; i++)
            {
                // Same even spread: 1000 candidates with 258 picks step through indexes 0, 3, 7
                // and so on up to 999.
                var idx = (int)((long)i * (candidates.Count - 1) / Math.Max(1, remaining - 1));
                kept.Add(candidates[idx]);
            }
        }
        return kept.OrderBy(static x => x).ToList();
    }

    /// <summary>按旧版账户统计规则求最大回撤（%），ori 库无列时用日权益序列兜底。</summary>
    public static decimal? ComputeMaxDrawdownPercent(IReadOnlyList<decimal> equityCurve)
    {
        ArgumentNullException.ThrowIfNull(equityCurve);
        // A single point cannot show a fall, so fewer than two values give null.
        if (equityCurve.Count < 2)
        {
            return null;
        }

        // Starting at decimal.MinValue lets the first value become the peak whatever its sign.
        var peak = decimal.MinValue;
        var max = 0m;
        var hasPositive = false;
        foreach (var equity in equityCurve)
        {
            if (equity > peak)
            {
                peak = equity;
            }
            // Points are skipped while the running peak is below one cent, which keeps a zero or
            // negative peak out of the divisor; a series that never reaches one cent returns null.
            if (peak < 0.01m)
            {
                continue;
            }
            hasPositive = true;
            // Drawdown from the running peak in percent: the series 100, 120, 90, 130 peaks at 120
            // before 90, giving (120 − 90) × 100 / 120 = 25.
            var dd = (peak - equity) * 100m / peak;
            if (dd > max)
            {
                max = dd;
            }
        }
        if (!hasPositive)
        {
            return null;
        }
        // Math.Round without a mode rounds midpoints to even, unlike IsDisplayZeroShare.
        return Math.Round(max, 2);
    }

    /// <param name="latestUnitNavByCode">当前净值日各基金单位净值（UnitNav）；每基金为其 UnitNavDate 日价，跨市场不混参考日。</param>
    /// <param name="resolveUnitNavAsOf">历史统计日 → 市场全量基金 UnitNav（0 份自动赎回需要全市场查价）。</param>
    public static LegacyAccountOverviewStats Calculate(
        LegacyAccountFileAccount account,
        IReadOnlyDictionary<string, decimal> latestUnitNavByCode,
        Func<int, IReadOnlyDictionary<string, decimal>> resolveUnitNavAsOf,
        IReadOnlyDictionary<string, string>? fundNames = null,
        int? previousNavDate = null,
        int? customPeriodBeginYyyymmdd = null,
        int? customPeriodEndYyyymmdd = null,
        int? latestNavDateYyyymmdd = null,
        int? marketRefDayYyyymmdd = null,
        IMoneyCarryProjector? moneyCarryProjector = null,
        IAccountBenchmarkProvider? benchmarkProvider = null)
    {
        ArgumentNullException.ThrowIfNull(account);
        ArgumentNullException.ThrowIfNull(latestUnitNavByCode);
        ArgumentNullException.ThrowIfNull(resolveUnitNavAsOf);

        // 账户统计日：最新净值日优先（旧逻辑）；与主界面切账户一致
        var maxDealDate = ResolveEffectiveStatDate(
            GetMaxDealDate(account),
            latestNavDateYyyymmdd,
            marketRefDayYyyymmdd);
        if (maxDealDate < 19000101)
        {
            maxDealDate = ToYyyymmdd(DateTime.Today);
        }

        // The price map takes the positive NAVs in latestUnitNavByCode, each at its own NAV date,
        // and fills only funds still missing from the market-wide lookup at the stat date; zero or
        // negative prices are never stored, so such funds get no market value.
        var latestNavMap = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        foreach (var kv in latestUnitNavByCode)
        {
            if (kv.Value > 0m)
            {
                latestNavMap[kv.Key] = kv.Value;
            }
        }
        foreach (var kv in resolveUnitNavAsOf(maxDealDate))
        {
            if (kv.Value > 0m && !latestNavMap.ContainsKey(kv.Key))
            {
                latestNavMap[kv.Key] = kv.Value;
            }
        }

        // Two snapshots of the same date: latest also applies deposits and withdrawals dated after
        // the stat date and feeds the headline figures, holdings and period ends, while
        // strictLatest stops every deal at the stat date and is used for the equity curve.
        var latest = BuildSnapshot(account, maxDealDate, latestNavMap, fundNames, moneyCarryProjector, includePostAsOfCash: true);
        var strictLatest = BuildSnapshot(account, maxDealDate, latestNavMap, fundNames, moneyCarryProjector);
        // The day comparison starts at the caller's previous NAV date when valid, otherwise at the
        // calendar day before the stat date.
        var beginPrevious = previousNavDate is > 19000101
            ? previousNavDate.Value
            : ShiftYyyymmdd(maxDealDate, d => d.AddDays(-1));
        var previousUnitNav = resolveUnitNavAsOf(beginPrevious);
        // Historical snapshots here get no money-fund projector, so their shares are the replayed
        // balances without carry.
        var previous = BuildSnapshot(account, beginPrevious, previousUnitNav, fundNames);
        var yesterday = previous.Point;
        // The end point is latest, so deposits dated after the stat date enter the deposit delta
        // and therefore the cost base of the day comparison.
        var yesterdayCmp = Compare(yesterday, latest.Point);

        var periods = new List<LegacyAccountPeriodRow>(PeriodDefs.Length + 1);
        IReadOnlyList<LegacyAccountFundIntervalRow>? customIntervalFunds = null;

        // A custom range exists only when its begin date is valid; a missing or invalid end means
        // the stat date, and reversed bounds are swapped.
        if (customPeriodBeginYyyymmdd is > 19000101)
        {
            var customBegin = customPeriodBeginYyyymmdd.Value;
            var customEnd = customPeriodEndYyyymmdd is > 19000101
                ? customPeriodEndYyyymmdd.Value
                : maxDealDate;
            if (customBegin > customEnd)
            {
                (customBegin, customEnd) = (customEnd, customBegin);
            }

            var customUnitNav = resolveUnitNavAsOf(customBegin);
            var customPoint = BuildSnapshot(account, customBegin, customUnitNav, fundNames);
            // An end on or after the stat date reuses latest, so a custom end later than the stat
            // date is still measured at the stat date.
            var customEndSnapshot = customEnd < maxDealDate
                ? BuildSnapshot(account, customEnd, resolveUnitNavAsOf(customEnd), fundNames)
                : latest;
            // The custom row is added first, so it precedes the PeriodDefs rows in PeriodRows; its
            // fund rows receive the projector for the seven-day annualized figure.
            periods.Add(new LegacyAccountPeriodRow("自定义", customBegin, Compare(customPoint.Point, customEndSnapshot.Point), customEnd));
            customIntervalFunds = BuildFundIntervalRows(customPoint.FundSlices, customEndSnapshot.FundSlices, moneyCarryProjector);
        }

        var maxDealDateValue = FromYyyymmdd(maxDealDate) ?? DateTime.Today;
        var periodPointCache = new Dictionary<string, SnapshotBuild>(StringComparer.Ordinal);
        // Each period begin snapshot is cached under its label; AttachHoldingReportFields looks
        // these labels up by exact string, so renaming one in PeriodDefs leaves that fund-level
        // comparison null.
        foreach (var (label, calcBegin) in PeriodDefs)
        {
            // AddMonths and AddYears clamp to the month's last day: a stat date of 20240331 gives
            // a month begin of 20240229 and a quarter begin of 20231231, and the this-year row
            // begins on 1 January of the stat year.
            var beginDate = ToYyyymmdd(calcBegin(maxDealDateValue));
            var beginPoint = BuildSnapshot(account, beginDate, resolveUnitNavAsOf(beginDate), fundNames);
            periodPointCache[label] = beginPoint;
            periods.Add(new LegacyAccountPeriodRow(
                label,
                beginDate,
                Compare(beginPoint.Point, latest.Point),
                maxDealDate));
        }

        // For each fund in latest.FundSlices, the current period begins at the fund's last full
        // close, or at a zero slice if the fund never closed.
        var periodBeginSliceByFund = BuildPeriodBeginSliceByFund(account, latest.FundSlices, resolveUnitNavAsOf, fundNames);
        // Holdings and fund slices are enriched the same way; latest.FundSlices serves as the day
        // end, so each holding is measured against the full fund slice of its code.
        var holdings = AttachHoldingReportFields(
            latest.Holdings,
            previous.FundSlices,
            latest.FundSlices,
            periodBeginSliceByFund,
            periodPointCache,
            latest.FundSlices);
        var fundSlices = AttachHoldingReportFields(
            latest.FundSlices,
            previous.FundSlices,
            latest.FundSlices,
            periodBeginSliceByFund,
            periodPointCache,
            latest.FundSlices);
        var recent = BuildRecentTransactions(account, fundNames);

        // 权益曲线采样：工作日自然日 + 统计日，超出上限时均匀抽样
        var equityDates = ListDailyEquityDates(account, maxDealDate, 260);

        // 逐采样点统计与上一采样点之间的资金流
        var equityPoints = new List<LegacyAccountEquityPoint>(equityDates.Count);
        var equitySeries = new List<decimal>(equityDates.Count);
        var equityPrevBound = 0;
        // equityPrevBound starts at 0, so the first sample collects every flow up to and including
        // its date, and each later sample collects only the flows after the previous sample.
        foreach (var sampleDate in equityDates)
        {
            // SumFlows returns deposit/withdraw net first and fund flow second. They are passed on
            // as NetExternalFlow and NetFundFlow, in that order.
            var (dayExt, dayExtTf) = SumFlows(account, equityPrevBound, sampleDate);
            // Samples on or after the stat date take strictLatest, which keeps cash dated after
            // the stat date out of the curve; each earlier sample builds its own snapshot and
            // calls resolveUnitNavAsOf once.
            var point = sampleDate >= maxDealDate
                ? strictLatest.Point
                : BuildSnapshot(account, sampleDate, resolveUnitNavAsOf(sampleDate), fundNames).Point;
            equityPoints.Add(new LegacyAccountEquityPoint(
                StatDate: point.StatDate > 19000101 ? point.StatDate : sampleDate,
                TotalAsset: point.TotalAsset,
                TotalProfit: point.TotalProfit,
                FundMarketValue: point.FundMarketValue,
                CashBalance: point.CashBalance,
                NetExternalFlow: dayExt,
                NetFundFlow: dayExtTf));
            // The fallback drawdown series is plain total asset, cash and deposits included, with
            // no flow adjustment.
            equitySeries.Add(point.TotalAsset);
            equityPrevBound = sampleDate;
        }

        var accountPerformance = AccountPerformanceAnalyzer.Build(
            equityPoints,
            AccountPerformanceAnalyzer.DefaultRiskFreeRatePct,
            benchmarkProvider);
        var maxDrawdownPct = accountPerformance?.AccountMaxDrawdownPct
            ?? ComputeMaxDrawdownPercent(equitySeries);

        // TotalCost is reported from cumulative deposits, automatic ones included, rather than
        // from fund purchase cost; a blank account name falls back to a fixed default, and any
        // other name is trimmed.
        return new LegacyAccountOverviewStats(
            AccountName: string.IsNullOrWhiteSpace(account.Name) ? "默认账户" : account.Name.Trim(),
            StatDate: latest.Point.StatDate,
            TotalAsset: latest.Point.TotalAsset,
            FundMarketValue: latest.Point.FundMarketValue,
            CashBalance: latest.Point.CashBalance,
            TotalCost: latest.Point.AccDeposit,
            TotalDividend: latest.Point.TotalDividend,
            TotalRedeem: latest.Point.TotalRedeem,
            TotalProfit: latest.Point.TotalProfit,
            TotalProfitRatePercent: latest.Point.TotalProfitRatePercent,
            Holdings: holdings,
            PreviousPoint: yesterday,
            DailyCmp: yesterdayCmp,
            PeriodRows: periods,
            RecentTransactions: recent,
            // 账户统计口径回撤：优先取绩效分析结果，否则按日权益序列计算
            MaxDrawdownPercent: maxDrawdownPct,
            EquityCurve: equityPoints,
            FundIntervalRows: customIntervalFunds,
            FundSlices: fundSlices,
            Performance: accountPerformance);
    }

    /// <summary>仪表盘按区间重算的基金维度结算行（与历史统计 Bill 同口径）。</summary>
    public static IReadOnlyList<LegacyAccountFundIntervalRow> BuildFundIntervalRows(
        IReadOnlyList<LegacyAccountHoldingSlice> beginHoldings,
        IReadOnlyList<LegacyAccountHoldingSlice> endHoldings,
        IMoneyCarryProjector? moneyCarryProjector = null)
    {
        ArgumentNullException.ThrowIfNull(beginHoldings);
        ArgumentNullException.ThrowIfNull(endHoldings);

        // ToDictionary throws on fund codes duplicated (ignoring case) within either list;
        // BuildSnapshot produces one slice per code, so its outputs never repeat one.
        var beginByCode = beginHoldings.ToDictionary(h => h.FundCode, StringComparer.OrdinalIgnoreCase);
        var endByCode = endHoldings.ToDictionary(h => h.FundCode, StringComparer.OrdinalIgnoreCase);
        // Codes from both sides are merged, so a fund first bought inside the range has a null
        // begin slice and one absent at the end has a null end slice; a missing side counts as
        // zero.
        var codes = new HashSet<string>(beginByCode.Keys, StringComparer.OrdinalIgnoreCase);
        foreach (var code in endByCode.Keys)
        {
            codes.Add(code);
        }

        var rows = new List<LegacyAccountFundIntervalRow>(codes.Count);
        foreach (var code in codes)
        {
            beginByCode.TryGetValue(code, out var beginSlice);
            endByCode.TryGetValue(code, out var endSlice);

            var beginShare = beginSlice?.Share ?? 0m;
            var endShare = endSlice?.Share ?? 0m;
            var beginNav = beginSlice?.UnitNav ?? 0m;
            var endNav = endSlice?.UnitNav ?? 0m;
            var beginMv = beginSlice?.MarketValue ?? 0m;
            var endMv = endSlice?.MarketValue ?? 0m;
            var beginPl = beginSlice?.ProfitLoss ?? 0m;
            var endPl = endSlice?.ProfitLoss ?? 0m;
            var periodProfitDelta = endPl - beginPl;

            var beginInvest = beginSlice?.TotalInvest ?? 0m;
            var endInvest = endSlice?.TotalInvest ?? 0m;
            var periodInvestDelta = endInvest - beginInvest;
            // Example: begin market value 1000, invest rising from 2000 to 2500 and P/L from 200
            // to 350 give a delta of 150 and a yield base of 1500, hence 10.00%; the investment
            // base equals endInvest, 2500, giving 6.00%.
            var periodYieldCost = beginMv + periodInvestDelta;
            decimal? assetReturn = periodYieldCost < AmountEpsilon
                ? null
                : Math.Round(periodProfitDelta * 100m / periodYieldCost, 2);
            var investBase = beginInvest + periodInvestDelta;
            decimal? investReturn = investBase < AmountEpsilon
                ? null
                : Math.Round(periodProfitDelta * 100m / investBase, 2);
            decimal? beginInvestReturn = beginInvest < AmountEpsilon
                ? null
                : Math.Round(beginPl * 100m / beginInvest, 2);
            decimal? endInvestReturn = endInvest < AmountEpsilon
                ? null
                : Math.Round(endPl * 100m / endInvest, 2);
            // NAV change needs both prices positive and keeps three decimals, e.g. 1.000 to 1.0235
            // gives 2.350.
            decimal? navChangePct = beginNav > 0m && endNav > 0m
                ? Math.Round((endNav / beginNav - 1m) * 100m, 3)
                : null;

            decimal? annualized = null;
            // The seven-day annualized rate is looked up only when a projector is supplied;
            // AttachDayComparison and BuildPeriodCmpMap pass none.
            if (moneyCarryProjector is not null
                && moneyCarryProjector.TryGetLatestSevenDayAnnualized(code, out var ann))
            {
                annualized = ann;
            }

            // Carry is taken from the end slice only, as the share added by money-fund projection
            // at the end date.
            var autoCarryDelta = endSlice?.AutoCarryDelta ?? 0m;

            // Name preference: a non-blank end name, then a non-blank begin name, then the code.
            var fundName = !string.IsNullOrWhiteSpace(endSlice?.FundName)
                ? endSlice!.FundName
                : !string.IsNullOrWhiteSpace(beginSlice?.FundName)
                    ? beginSlice!.FundName
                    : code;

            rows.Add(new LegacyAccountFundIntervalRow(
                code,
                fundName,
                beginShare,
                endShare,
                beginNav,
                endNav,
                beginMv,
                endMv,
                beginPl,
                endPl,
                periodProfitDelta,
                navChangePct,
                periodInvestDelta,
                assetReturn,
                investReturn,
                beginInvestReturn,
                endInvestReturn,
                beginInvest,
                endInvest,
                annualized,
                autoCarryDelta));
        }

        // Largest end market value first; equal values fall back to ordinal code order so the
        // order is fixed.
        rows.Sort((a, b) =>
        {
            var cmp = b.EndMarketValue.CompareTo(a.EndMarketValue);
            return cmp != 0 ? cmp : string.CompareOrdinal(a.FundCode, b.FundCode);
        });
        return rows;
    }

    private static decimal SliceIncome(LegacyAccountHoldingSlice slice)
    {
        // 累计总收益 = 累计赎回 + 累计现金分红 + 累计转换转出,
        // 旧逻辑 ACC_STAT_DATA.TotalIncome 与 Express.AccStatus.total_income 完全一致
        return slice.TotalRedeem + slice.TotalDividend + slice.ConvertOut;
    }

    /// <summary>按交易日顺序重放成交，求每基金最近一次「份额由正转零」的成交日（赎回 / 转换转出 / 强减 / 强制赎回）。</summary>
    private static Dictionary<string, int?> ResolveLastPeriodEndTradeDates(LegacyAccountFileAccount account)
    {
        ArgumentNullException.ThrowIfNull(account);

        var shareAgg = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        var lastEnd = new Dictionary<string, int?>(StringComparer.OrdinalIgnoreCase);

        // Deals are replayed in the same date-then-DealId order as BuildSnapshot, so a close on a
        // day with several deals is detected at the same step.
        foreach (var deal in account.Deals.OrderBy(static d => d.TradeDate).ThenBy(static d => d.DealId))
        {
            // Cash-only deals and deals without a fund code never affect shares.
            var code = deal.FundCode ?? string.Empty;
            if (string.IsNullOrWhiteSpace(code) || IsCashOnlyDeal(deal.DealType))
            {
                continue;
            }

            var share = shareAgg.TryGetValue(code, out var cur) ? cur : 0m;
            // Only the running share is carried between deals; a throwaway FundAccum reuses
            // ApplyFundDeal's share rules while its money totals are discarded.
            var accum = new FundAccum { Share = share };
            ApplyFundDeal(deal, accum);
            shareAgg[code] = accum.Share;

            // A close counts only when a reducing deal type leaves the share at or below
            // ShareEpsilon; a type-10 overwrite or a split down to zero is not a close. Later
            // closes overwrite earlier ones, so the last one wins, and funds that never closed
            // have no entry.
            var closedNow = accum.Share <= ShareEpsilon && deal.DealType is DealRedeem or DealConvertOut or DealForceDec or DealForceRedeem;
            if (closedNow)
            {
                lastEnd[code] = deal.TradeDate;
            }
        }

        return lastEnd;
    }

    private static Dictionary<string, LegacyAccountHoldingSlice> BuildPeriodBeginSliceByFund(
        LegacyAccountFileAccount account,
        IReadOnlyList<LegacyAccountHoldingSlice> latestFundSlices,
        Func<int, IReadOnlyDictionary<string, decimal>> resolveUnitNavAsOf,
        IReadOnlyDictionary<string, string>? fundNames)
    {
        ArgumentNullException.ThrowIfNull(account);
        ArgumentNullException.ThrowIfNull(latestFundSlices);
        ArgumentNullException.ThrowIfNull(resolveUnitNavAsOf);

        var lastEndByFund = ResolveLastPeriodEndTradeDates(account);
        var snapshotCache = new Dictionary<int, SnapshotBuild>();
        var map = new Dictionary<string, LegacyAccountHoldingSlice>(StringComparer.OrdinalIgnoreCase);

        // A code repeated in latestFundSlices keeps its first mapping.
        foreach (var end in latestFundSlices)
        {
            if (map.ContainsKey(end.FundCode))
            {
                continue;
            }

            // Snapshots are cached by close date, so funds closed on the same day share one replay
            // and one price lookup.
            if (lastEndByFund.TryGetValue(end.FundCode, out var boundaryYmd) && boundaryYmd is > 19000101)
            {
                if (!snapshotCache.TryGetValue(boundaryYmd.Value, out var snap))
                {
                    // The snapshot includes every deal on the close date, so the begin slice
                    // carries the fund's totals through the close with zero share, and the period
                    // covers what happened after that day.
                    snap = BuildSnapshot(account, boundaryYmd.Value, resolveUnitNavAsOf(boundaryYmd.Value), fundNames);
                    snapshotCache[boundaryYmd.Value] = snap;
                }

                // If the fund is absent from that snapshot because all its figures were within one
                // cent of zero, a zero slice stands in.
                var hit = snap.FundSlices.FirstOrDefault(f => f.FundCode.Equals(end.FundCode, StringComparison.OrdinalIgnoreCase))
                          ?? ZeroHoldingForPeriod(end.FundCode, end.FundName);
                map[end.FundCode] = hit;
            }
            else
            {
                map[end.FundCode] = ZeroHoldingForPeriod(end.FundCode, end.FundName);
            }
        }

        return map;
    }

    /// <summary>
    /// Keeps code and name, sets the amount positions to 0 and the optional report fields to null
    /// in the same positional order as the slice built in BuildSnapshot, so subtracting it from an
    /// end slice leaves the end values unchanged.
    /// </summary>
    private static LegacyAccountHoldingSlice ZeroHoldingForPeriod(string fundCode, string fundName) =>
        new(
            fundCode,
            fundName,
            0m,
            0m,
            0m,
            0m,
            0m,
            null,
            null,
            null,
            null,
            0m,
            0m,
            0m,
            0m,
            0m,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            0m,
            null);

    /// <summary>
    /// 为持仓叠加「当日对比」：涨幅/收益/市场收益/资产收益（与仪表盘口径一致）。
    /// </summary>
    public static IReadOnlyList<LegacyAccountHoldingSlice> AttachDayComparison(
        IReadOnlyList<LegacyAccountHoldingSlice> current,
        IReadOnlyList<LegacyAccountHoldingSlice> beginSlices,
        IReadOnlyList<LegacyAccountHoldingSlice> endSlices)
    {
        ArgumentNullException.ThrowIfNull(current);

        // An empty list comes back as the same instance.
        if (current.Count == 0)
        {
            return current;
        }

        // Day rows are built without a projector, and only the four day fields are copied back
        // onto each holding.
        var dayMap = BuildFundIntervalRows(beginSlices, endSlices)
            .ToDictionary(r => r.FundCode, StringComparer.OrdinalIgnoreCase);

        return current.Select(h =>
        {
            // Funds with no day row keep their existing values.
            if (!dayMap.TryGetValue(h.FundCode, out var d))
            {
                return h;
            }

            return h with
            {
                NavChangePct = d.NavChangePct,
                DayProfit = d.PeriodProfitDelta,
                DayMarketReturnPct = d.MarketReturnPct,
                DayAssetReturnPct = d.AssetReturnPct
            };
        }).ToList();
    }

    /// <summary>当日对比 + 本期发生 + 各周期区间对比（周/月/季度/半年/年/今年/两年/三年/五年）。</summary>
    private static IReadOnlyList<LegacyAccountHoldingSlice> AttachHoldingReportFields(
        IReadOnlyList<LegacyAccountHoldingSlice> current,
        IReadOnlyList<LegacyAccountHoldingSlice> dayBeginSlices,
        IReadOnlyList<LegacyAccountHoldingSlice> dayEndSlices,
        IReadOnlyDictionary<string, LegacyAccountHoldingSlice> periodBeginSliceByFund,
        IReadOnlyDictionary<string, SnapshotBuild> periodBeginByLabel,
        IReadOnlyList<LegacyAccountHoldingSlice> latestFundSlices)
    {
        ArgumentNullException.ThrowIfNull(current);
        ArgumentNullException.ThrowIfNull(periodBeginSliceByFund);
        ArgumentNullException.ThrowIfNull(periodBeginByLabel);
        ArgumentNullException.ThrowIfNull(latestFundSlices);

        if (current.Count == 0)
        {
            return current;
        }

        // The day comparison is applied first, and the period fields are layered on top of its
        // result.
        var enriched = AttachDayComparison(current, dayBeginSlices, dayEndSlices);
        // Totals come from the day-end slice of the same code when present, so a holding is
        // measured with the complete fund slice; the holding itself is only a fallback.
        var endMap = dayEndSlices.ToDictionary(h => h.FundCode, StringComparer.OrdinalIgnoreCase);

        var weekMap = BuildPeriodCmpMap(periodBeginByLabel, "周收益", latestFundSlices);
        var monthMap = BuildPeriodCmpMap(periodBeginByLabel, "月收益", latestFundSlices);
        var quarterMap = BuildPeriodCmpMap(periodBeginByLabel, "季度收益", latestFundSlices);
        var halfYearMap = BuildPeriodCmpMap(periodBeginByLabel, "半年收益", latestFundSlices);
        var yearMap = BuildPeriodCmpMap(periodBeginByLabel, "年收益", latestFundSlices);
        var thisYearMap = BuildPeriodCmpMap(periodBeginByLabel, "今年收益", latestFundSlices);
        var twoYearMap = BuildPeriodCmpMap(periodBeginByLabel, "两年收益", latestFundSlices);
        var threeYearMap = BuildPeriodCmpMap(periodBeginByLabel, "三年收益", latestFundSlices);
        var fiveYearMap = BuildPeriodCmpMap(periodBeginByLabel, "五年收益", latestFundSlices);

        var result = new List<LegacyAccountHoldingSlice>(enriched.Count);
        foreach (var h in enriched)
        {
            endMap.TryGetValue(h.FundCode, out var end);
            var curSlice = end ?? h;

            // A fund missing from the begin map is treated as never closed, i.e. measured from
            // zero.
            if (!periodBeginSliceByFund.TryGetValue(h.FundCode, out var periodBegin))
            {
                periodBegin = ZeroHoldingForPeriod(h.FundCode, h.FundName);
            }

            var periodInvestDelta = curSlice.TotalInvest - periodBegin.TotalInvest;
            var periodRedeemDelta = curSlice.TotalRedeem - periodBegin.TotalRedeem;
            var periodDividendDelta = curSlice.TotalDividend - periodBegin.TotalDividend;
            var periodConvertOutDelta = curSlice.ConvertOut - periodBegin.ConvertOut;
            var periodConvertInDelta = curSlice.ConvertIn - periodBegin.ConvertIn;
            var periodProfitDelta = curSlice.ProfitLoss - periodBegin.ProfitLoss;
            // Period cost is the begin market value plus new investment; for a fund measured from
            // zero it is simply the investment made since.
            var periodCostRaw = periodBegin.MarketValue + periodInvestDelta;
            var periodIncomeDelta = SliceIncome(curSlice) - SliceIncome(periodBegin);
            decimal? periodYieldPct = periodCostRaw < AmountEpsilon
                ? null
                : Math.Round(periodProfitDelta * 100m / periodCostRaw, 2);
            // Period cost NAV nets period income out of the cost and divides by current share:
            // cost 1000, income 200 and 800 shares give (1000 − 200) / 800 = 1.0000; no shares
            // gives null.
            decimal? periodCostNav = curSlice.Share <= ShareEpsilon
                ? null
                : Math.Round((periodCostRaw - periodIncomeDelta) / curSlice.Share, 4);

            // A missing label or fund leaves the matching comparison null.
            weekMap.TryGetValue(h.FundCode, out var weekCmp);
            monthMap.TryGetValue(h.FundCode, out var monthCmp);
            quarterMap.TryGetValue(h.FundCode, out var quarterCmp);
            halfYearMap.TryGetValue(h.FundCode, out var halfYearCmp);
            yearMap.TryGetValue(h.FundCode, out var yearCmp);
            thisYearMap.TryGetValue(h.FundCode, out var thisYearCmp);
            twoYearMap.TryGetValue(h.FundCode, out var twoYearCmp);
            threeYearMap.TryGetValue(h.FundCode, out var threeYearCmp);
            fiveYearMap.TryGetValue(h.FundCode, out var fiveYearCmp);

            result.Add(h with
            {
                PeriodProfit = periodProfitDelta,
                PeriodYieldPct = periodYieldPct,
                PeriodCostNav = periodCostNav,
                PeriodCost = periodCostRaw,
                PeriodInvest = periodInvestDelta,
                PeriodRedeem = periodRedeemDelta,
                PeriodDividend = periodDividendDelta,
                PeriodConvertOut = periodConvertOutDelta,
                PeriodConvertIn = periodConvertInDelta,
                WeekCmp = weekCmp,
                MonthCmp = monthCmp,
                QuarterCmp = quarterCmp,
                HalfYearCmp = halfYearCmp,
                YearCmp = yearCmp,
                ThisYearCmp = thisYearCmp,
                TwoYearCmp = twoYearCmp,
                ThreeYearCmp = threeYearCmp,
                FiveYearCmp = fiveYearCmp
            });
        }

        return result;
    }

    private static Dictionary<string, LegacyAccountHoldingPeriodCmp> BuildPeriodCmpMap(
        IReadOnlyDictionary<string, SnapshotBuild> periodBeginByLabel,
        string label,
        IReadOnlyList<LegacyAccountHoldingSlice> latestFundSlices)
    {
        // A label absent from the cache yields an empty map, so every holding gets null for that
        // period.
        if (!periodBeginByLabel.TryGetValue(label, out var snap))
        {
            return new Dictionary<string, LegacyAccountHoldingPeriodCmp>(StringComparer.OrdinalIgnoreCase);
        }

        // Rows are built against latestFundSlices without a projector and reduced to profit delta,
        // asset return and market return.
        return BuildFundIntervalRows(snap.FundSlices, latestFundSlices)
            .ToDictionary(
                r => r.FundCode,
                r => new LegacyAccountHoldingPeriodCmp(
                    r.PeriodProfitDelta,
                    r.AssetReturnPct,
                    r.MarketReturnPct),
                StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>按给定单位净值计算账户统计（不含对比列、周期与权益曲线）。</summary>
    public static LegacyAccountOverviewStats Calculate(
        LegacyAccountFileAccount account,
        IReadOnlyDictionary<string, decimal> unitNavByCode,
        IReadOnlyDictionary<string, string>? fundNames = null,
        int? latestNavDateYyyymmdd = null,
        IMoneyCarryProjector? moneyCarryProjector = null)
    {
        // There is no explicit null check here; GetMaxDealDate throws for a null account. No
        // market reference day is passed, so the date is not capped.
        var statDate = ResolveEffectiveStatDate(GetMaxDealDate(account), latestNavDateYyyymmdd);
        // includePostAsOfCash is true, so cash moves dated after the stat date still count while
        // fund deals stop at it.
        var snapshot = BuildSnapshot(
            account,
            statDate > 19000101 ? statDate : null,
            unitNavByCode,
            fundNames,
            moneyCarryProjector,
            includePostAsOfCash: true);
        var accountName = string.IsNullOrWhiteSpace(account.Name) ? "默认账户" : account.Name.Trim();
        // Comparison, period rows, drawdown, equity curve, interval rows and performance are null
        // in this overload; recent transactions still cover every deal.
        return new LegacyAccountOverviewStats(
            accountName,
            snapshot.Point.StatDate,
            snapshot.Point.TotalAsset,
            snapshot.Point.FundMarketValue,
            snapshot.Point.CashBalance,
            snapshot.Point.AccDeposit,
            snapshot.Point.TotalDividend,
            snapshot.Point.TotalRedeem,
            snapshot.Point.TotalProfit,
            snapshot.Point.TotalProfitRatePercent,
            snapshot.Holdings,
            null,
            null,
            null,
            BuildRecentTransactions(account, fundNames),
            null,
            null,
            null,
            snapshot.FundSlices,
            null);
    }

    /// <summary>
    /// 历史统计口径「过去某日」持仓份额（不含 <paramref name="excludeDealId"/> 成交）。
    /// </summary>
    public static decimal GetFundShareAsOf(
        LegacyAccountFileAccount account,
        string fundCode,
        int asOfDateYyyymmdd,
        int? excludeDealId = null)
    {
        ArgumentNullException.ThrowIfNull(account);
        // A blank or null code returns 0 without replaying.
        var code = (fundCode ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return 0m;
        }
        // An invalid date means today, so every deal up to today counts.
        var asOf = asOfDateYyyymmdd > 19000101 ? asOfDateYyyymmdd : ToYyyymmdd(DateTime.Today);
        var accum = new FundAccum();
        foreach (var deal in account.Deals.OrderBy(d => d.TradeDate).ThenBy(d => d.DealId))
        {
            // With excludeDealId set, that one deal is skipped and all others are replayed.
            if (excludeDealId is { } ex && deal.DealId == ex)
            {
                continue;
            }
            if (deal.TradeDate > asOf)
            {
                continue;
            }
            // The filter code is trimmed, but each deal's own FundCode is compared as stored,
            // ignoring case.
            if (!string.Equals(deal.FundCode, code, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            ApplyFundDeal(deal, accum);
        }
        // Results within ShareEpsilon of zero become 0; a balance that reductions push below zero
        // is returned negative.
        return Math.Abs(accum.Share) < ShareEpsilon ? 0m : accum.Share;
    }

    /// <summary>
    /// 历史统计口径可用于出金的现金：重放全部成交（可排除 <paramref name="excludeDealId"/>）后的现金，
    /// 加上拟新增入账 <paramref name="creditAmount"/>；不为负。
    /// </summary>
    public static decimal GetAvailableCashWithdraw(
        LegacyAccountFileAccount account,
        int? excludeDealId = null,
        decimal creditAmount = 0m)
    {
        ArgumentNullException.ThrowIfNull(account);
        var cash = 0m;
        var accDeposit = 0m;
        // Every deal is replayed regardless of date, so cash reflects the full history,
        // future-dated deals included.
        foreach (var deal in account.Deals.OrderBy(static d => d.TradeDate).ThenBy(static d => d.DealId))
        {
            if (excludeDealId is { } ex && deal.DealId == ex)
            {
                continue;
            }
            // ApplyCashFlow turns any shortfall into cumulative deposit after each deal, so cash
            // never stays negative between steps. Example: a 1000 deposit, a 300 purchase and a
            // 200 withdrawal leave 500.
            ApplyCashFlow(deal, ref cash, ref accDeposit);
        }
        // Only a positive credit is added; 100 on top of the example gives 600.
        if (creditAmount > 0m)
        {
            cash += creditAmount;
        }
        return cash <= 0m ? 0m : cash;
    }

    /// <summary>从 LLV 指定的历史交易日快照计算（F8 主界面历史回溯，与 ori 账户统计会话契约一致）。</summary>
    /// <param name="hideZeroShare">
    /// true：仅保留有市值的持仓。
    /// false：保留零份额但有成本/收益记录的基金。
    /// </param>
    public static LegacyAccountOverviewStats CalculateAsOf(
        LegacyAccountFileAccount account,
        int asOfDateYyyymmdd,
        IReadOnlyDictionary<string, decimal> unitNavAsOf,
        IReadOnlyDictionary<string, string>? fundNames = null,
        bool hideZeroShare = false,
        IMoneyCarryProjector? moneyCarryProjector = null)
    {
        ArgumentNullException.ThrowIfNull(account);
        ArgumentNullException.ThrowIfNull(unitNavAsOf);

        var asOf = asOfDateYyyymmdd > 19000101 ? asOfDateYyyymmdd : ToYyyymmdd(DateTime.Today);
        // Unlike Calculate, this snapshot is strict: deposits and withdrawals after the as-of date
        // are ignored as well.
        var snapshot = BuildSnapshot(account, asOf, unitNavAsOf, fundNames, moneyCarryProjector);
        // hideZeroShare picks Holdings, which need a positive share and price; otherwise it picks
        // FundSlices, which also keep emptied funds whose cost, income or P/L exceeds one cent.
        // The full FundSlices list is passed separately either way.
        var holdings = hideZeroShare ? snapshot.Holdings : snapshot.FundSlices;
        var accountName = string.IsNullOrWhiteSpace(account.Name) ? "默认账户" : account.Name.Trim();
        // Recent transactions cover all deals, not only those up to the as-of date.
        return new LegacyAccountOverviewStats(
            accountName,
            snapshot.Point.StatDate > 19000101 ? snapshot.Point.StatDate : asOf,
            snapshot.Point.TotalAsset,
            snapshot.Point.FundMarketValue,
            snapshot.Point.CashBalance,
            snapshot.Point.AccDeposit,
            snapshot.Point.TotalDividend,
            snapshot.Point.TotalRedeem,
            snapshot.Point.TotalProfit,
            snapshot.Point.TotalProfitRatePercent,
            holdings,
            null,
            null,
            null,
            BuildRecentTransactions(account, fundNames),
            null,
            null,
            null,
            snapshot.FundSlices,
            null);
    }

    /// <summary>历史统计口径：周期收益 = 本期 TotalProfit − 期初 TotalProfit（账户级）。</summary>
    public static LegacyAccountPeriodCmp Compare(LegacyAccountPointStats begin, LegacyAccountPointStats end)
    {
        // Period profit is end total profit minus begin total profit.
        var profit = end.TotalProfit - begin.TotalProfit;
        // Percentages are unrounded and null when their base is below one cent. Example: begin
        // asset 10000, profit 500 and 2000 deposited in between give an asset return of 5 and a
        // cost return of 500 × 100 / 12000 ≈ 4.1667.
        var assetPct = begin.TotalAsset >= AmountEpsilon ? profit * 100m / begin.TotalAsset : (decimal?)null;
        var fundPct = begin.FundMarketValue >= AmountEpsilon ? profit * 100m / begin.FundMarketValue : (decimal?)null;
        // The deposit delta includes automatic deposits from shortfalls, since AccDeposit does.
        var deposit = end.AccDeposit - begin.AccDeposit;
        var cost = begin.TotalAsset + deposit;
        var costPct = cost >= AmountEpsilon ? profit * 100m / cost : (decimal?)null;
        return new LegacyAccountPeriodCmp(profit, assetPct, fundPct, costPct);
    }

    /// <param name="asOfDate">null 表示「当前日」，汇总所有成交；非 null 则仅统计 TradeDate ≤ 该日的成交，且市价使用对应日 LLV。</param>
    /// <param name="includePostAsOfCash">
    /// true：叠加截止日之后现金类(入金/出金)成交后的现金状态,但基金成交仍截止 <paramref name="asOfDate"/>。
    /// false(默认)：严格截止 <paramref name="asOfDate"/>,用于市值/总资产/对比列的历史对比点。
    /// </param>
    private static SnapshotBuild BuildSnapshot(
        LegacyAccountFileAccount account,
        int? asOfDate,
        IReadOnlyDictionary<string, decimal> unitNavByCode,
        IReadOnlyDictionary<string, string>? fundNames,
        IMoneyCarryProjector? moneyCarryProjector = null,
        bool includePostAsOfCash = false)
    {
        var fundAgg = new Dictionary<string, FundAccum>(StringComparer.OrdinalIgnoreCase);
        var cash = 0m;
        var accDeposit = 0m;
        var dividend = 0m;
        var redeem = 0m;
        var maxTradeDate = 0;

        // Order matters because shortfalls are cleared after each deal: a 1000 deposit and a 300
        // purchase on the same day give cash 700 and deposits 1000 in that order, but cash 1000
        // and deposits 1300 if the purchase came first.
        foreach (var deal in account.Deals.OrderBy(static d => d.TradeDate).ThenBy(static d => d.DealId))
        {
            // asOfDate 截止处理：非现金成交在截止日后整段跳过；现金成交(includePostAsOfCash=true)
            // 仅应用现金流,不参与基金成交/收益累计,保证持仓份额/总收益不受后续入账影响。
            if (asOfDate is { } asOf && deal.TradeDate > asOf)
            {
                // Past the cut-off only deposits and withdrawals can still count, and only with
                // includePostAsOfCash; they do not move maxTradeDate.
                if (includePostAsOfCash && IsCashOnlyDeal(deal.DealType))
                {
                    ApplyCashFlow(deal, ref cash, ref accDeposit);
                }
                continue;
            }

            if (deal.TradeDate > maxTradeDate)
            {
                maxTradeDate = deal.TradeDate;
            }
            // Cash is applied for every deal up to the cut-off, fund deals included, before the
            // fund accumulator is updated.
            ApplyCashFlow(deal, ref cash, ref accDeposit);

            if (!string.IsNullOrWhiteSpace(deal.FundCode))
            {
                if (!fundAgg.TryGetValue(deal.FundCode, out var accum))
                {
                    accum = new FundAccum();
                    fundAgg[deal.FundCode] = accum;
                }

                // The anchor records the date and resulting share of the last deal that changed
                // the share; the money-fund projection starts from there.
                var prevShare = accum.Share;
                ApplyFundDeal(deal, accum);
                if (accum.Share != prevShare)
                {
                    accum.AnchorYmd = deal.TradeDate;
                    accum.AnchorShare = accum.Share;
                }
                // Account dividend and redeem totals count only deals carrying a fund code.
                dividend += GetDividendDelta(deal);
                redeem += GetRedeemDelta(deal);
            }
        }

        // With no cut-off the stat date is the last replayed trade date (0 when there are no
        // deals); a cut-off below 19000101 falls back to the same value.
        var statDate = asOfDate ?? maxTradeDate;
        if (statDate < 19000101)
        {
            statDate = maxTradeDate;
        }

        var fundMarketValue = 0m;
        var holdings = new List<LegacyAccountHoldingSlice>();
        var fundSlices = new List<LegacyAccountHoldingSlice>();
        var totalProfitStock = 0m;

        foreach (var (code, accum) in fundAgg)
        {
            // 历史统计口径：收益 = (赎回 + 分红 + 转换转出) − (买入净成本 + 转换转入)
            var cost = accum.TotalCost + accum.ConvertIn;
            var income = accum.TotalDividend + accum.TotalRedeem + accum.ConvertOut;

            // Missing or non-positive prices give 0, so the fund has no market value and its P/L
            // reduces to income minus cost.
            var unitNav = unitNavByCode.TryGetValue(code, out var nav) && nav > 0m ? nav : 0m;
            var share = accum.Share;
            var carry = 0m;
            // 货币基金：自最近一次份额变动日起按结转推算份额
            if (moneyCarryProjector is not null
                && accum.AnchorShare > 0m
                && moneyCarryProjector.TryProjectShare(
                    code, accum.AnchorYmd, accum.AnchorShare, statDate, out var projectedShare)
                && projectedShare > 0m)
            {
                // Carry is the projected share minus the replayed share, and the projected share
                // replaces it for valuation; projection needs a positive anchor share and a
                // positive result.
                carry = projectedShare - accum.Share;
                share = projectedShare;
            }
            // 货币基金 7 日年化
            decimal? carrySevenDay = null;
            if (moneyCarryProjector is not null
                && moneyCarryProjector.TryGetLatestSevenDayAnnualized(code, out var yearlyRate))
            {
                carrySevenDay = yearlyRate;
            }
            // A share counts only if it is above ShareEpsilon and does not round to zero at two
            // decimals, so 0.004 shares give zero share and zero value.
            var hasShare = !IsDisplayZeroShare(share) && share > ShareEpsilon;
            var actualShare = hasShare ? share : 0m;
            var mv = hasShare && unitNav > 0 ? actualShare * unitNav : 0m;
            if (mv > 0)
            {
                fundMarketValue += mv;
            }

            // 盈亏 = 市值 + 收益 − 收益成本
            var pl = (hasShare ? mv : 0m) + income - cost;
            var displayName = fundNames is not null && fundNames.TryGetValue(code, out var fundName) && !string.IsNullOrWhiteSpace(fundName)
                ? fundName.Trim()
                : code;

            // 累计费用 = max(0, 收益成本 − 收益)
            var totalFee = Math.Max(0m, cost - income);

            // Example: purchases of 1000, redemptions of 400 and cash dividends of 50, with 700
            // shares left at NAV 1.2, give market value 840, P/L 840 + 450 − 1000 = 290 and a
            // total fee of max(0, 1000 − 450) = 550.
            var slice = new LegacyAccountHoldingSlice(
                code,
                displayName,
                actualShare,
                mv,
                unitNav,
                pl,
                cost,
                null,
                null,
                null,
                null,
                totalFee,
                accum.TotalRedeem,
                accum.TotalDividend,
                accum.ConvertOut,
                accum.ConvertIn,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                carry,
                carrySevenDay);

            // Holdings need both a share and a positive price, so every holding is also in
            // fundSlices.
            if (hasShare && unitNav > 0)
            {
                holdings.Add(slice);
            }

            // 明细保留有份额或成本/收益/盈亏不为零的基金（含已清仓基金）
            if (hasShare || Math.Abs(cost) > 0.01m || Math.Abs(income) > 0.01m || Math.Abs(pl) > 0.01m)
            {
                fundSlices.Add(slice);
            }

            // 累计总收益按全部基金（含已清仓）汇总
            totalProfitStock += (hasShare ? mv : 0m) + income - cost;
        }

        // Both lists run from the largest market value down.
        holdings.Sort(static (a, b) => b.MarketValue.CompareTo(a.MarketValue));
        fundSlices.Sort(static (a, b) => b.MarketValue.CompareTo(a.MarketValue));

        var totalAssets = fundMarketValue + cash;
        // The profit rate uses cumulative deposits as its base, is left unrounded and is null
        // below one cent.
        decimal? profitPct = accDeposit < AmountEpsilon
            ? null
            : totalProfitStock * 100m / accDeposit;

        var point = new LegacyAccountPointStats(
            StatDate: statDate,
            TotalAsset: totalAssets,
            FundMarketValue: fundMarketValue,
            CashBalance: cash,
            AccDeposit: accDeposit,
            TotalDividend: dividend,
            TotalRedeem: redeem,
            TotalProfit: totalProfitStock,
            TotalProfitRatePercent: profitPct);

        return new SnapshotBuild(point, holdings, fundSlices);
    }

    /// <remarks>
    /// 按成交倒序返回最近 <paramref name="take"/> 笔流水，附成交后的现金余额与该基金份额。
    /// </remarks>
    public static IReadOnlyList<AccountTransactionItem> BuildRecentTransactions(
        LegacyAccountFileAccount account,
        IReadOnlyDictionary<string, string>? fundNames,
        int take = 100)
    {
        ArgumentNullException.ThrowIfNull(account);

        // All deals are replayed even though only the newest take rows are returned, because each
        // row's running cash and share depend on every earlier deal.
        var dealsChron = account.Deals
            .OrderBy(static d => d.TradeDate)
            .ThenBy(static d => d.DealId)
            .ToList();
        var cashBalance = 0m;
        var accDeposit = 0m;
        var chronRows = new List<(LegacyAccountDealRecord Deal, decimal CashAfter, decimal? ShareAfter)>(dealsChron.Count);
        var shareByFund = new Dictionary<string, FundAccum>(StringComparer.OrdinalIgnoreCase);

        foreach (var deal in dealsChron)
        {
            ApplyCashFlow(deal, ref cashBalance, ref accDeposit);
            decimal? shareAfter = null;
            var code = deal.FundCode ?? string.Empty;
            // Cash-only deals and deals without a code leave ShareAfter null.
            if (!string.IsNullOrWhiteSpace(code) && !IsCashOnlyDeal(deal.DealType))
            {
                if (!shareByFund.TryGetValue(code, out var accum))
                {
                    accum = new FundAccum();
                    shareByFund[code] = accum;
                }
                ApplyFundDeal(deal, accum);
                shareAfter = accum.Share;
            }
            chronRows.Add((deal, cashBalance, shareAfter));
        }

        // Reversing the chronological list puts the latest trade date and highest DealId first; a
        // take of 0 or less yields an empty list.
        return chronRows
            .AsEnumerable()
            .Reverse()
            .Take(take)
            .Select(pair =>
            {
                var deal = pair.Deal;
                var code = deal.FundCode ?? string.Empty;
                string displayName;
                if (!string.IsNullOrWhiteSpace(code) && fundNames is not null
                    && fundNames.TryGetValue(code, out var n) && !string.IsNullOrWhiteSpace(n))
                {
                    displayName = n.Trim();
                }
                else
                {
                    displayName = code;
                }
                // Each row gets a D-prefixed DealId and status CONFIRMED, and a non-positive NAV
                // or fee is reported as null.
                var recordId = $"D{deal.DealId}";
                var bizType = MapDealBizType(deal.DealType);
                var amount = deal.Amount;
                var share = deal.Share;
                var date = FormatDealDate(deal.TradeDate);
                var status = "CONFIRMED";
                var nav = deal.NetNav is > 0m ? deal.NetNav : null;
                var fee = deal.DealFee > 0m ? deal.DealFee : (decimal?)null;
                return new AccountTransactionItem(
                    TransactionId: recordId,
                    BizType: bizType,
                    FundCode: code,
                    FundName: displayName,
                    Amount: amount,
                    Quantity: share,
                    OccurredAt: date,
                    Status: status,
                    UnitNav: nav,
                    DealFee: fee,
                    CashBalanceAfter: pair.CashAfter,
                    Remark: string.IsNullOrWhiteSpace(deal.Remark) ? null : deal.Remark.Trim(),
                    TotalShareAfter: pair.ShareAfter,
                    InputType: deal.InputType);
            })
            .ToList();
    }

    private static bool IsCashOnlyDeal(int dealType) =>
        dealType is DealDeposit or DealWithdraw;

    /// <summary>
    /// Type 9 shares BUY with type 2 and type 109 shares REDEEM with type 3; any other code is
    /// shown as TYPE_ followed by the number.
    /// </summary>
    private static string MapDealBizType(int dealType) => dealType switch
    {
        DealSubscribe => "SUBSCRIBE",
        DealPurchase or DealTimerBuy => "BUY",
        DealRedeem or DealForceRedeem => "REDEEM",
        DealConvertOut => "CONVERT_OUT",
        DealConvertIn => "CONVERT_IN",
        DealDividendCash => "DIVIDEND",
        DealDividendReinvest => "DIVIDEND_REINVEST",
        DealSplit => "SPLIT",
        DealDeposit => "DEPOSIT",
        DealWithdraw => "WITHDRAW",
        DealUpdateHbShare => "HB_SHARE",
        DealForceInc => "FORCE_INC",
        DealForceDec => "FORCE_DEC",
        _ => $"TYPE_{dealType}"
    };

    private static string FormatDealDate(int yyyymmdd)
    {
        // Unparseable dates are shown as the raw number.
        var dt = FromYyyymmdd(yyyymmdd);
        return dt is null ? yyyymmdd.ToString() : dt.Value.ToString("yyyy-MM-dd");
    }

    private static void ApplyCashFlow(LegacyAccountDealRecord deal, ref decimal cash, ref decimal accDeposit)
    {
        var delta = ResolveDealCashFlow(deal);
        cash += delta;

        // Only explicit deposits add their amount to cumulative deposit; withdrawals lower cash
        // but never reduce it.
        if (deal.DealType == DealDeposit)
        {
            accDeposit += deal.Amount;
        }
        // Example: cash 100 followed by a 300 purchase gives −200, which becomes 200 more in
        // cumulative deposit with cash 0.
        AutoDeposit(ref cash, ref accDeposit);
    }

    /// <summary>
    /// 「现金不足时自动增加累计入金」规则：现金为负的部分计入累计入金，现金归零。
    /// </summary>
    private static void AutoDeposit(ref decimal cash, ref decimal accDeposit)
    {
        if (cash < 0m)
        {
            // Subtracting the negative cash adds its size to deposits.
            accDeposit -= cash;
            cash = 0m;
        }
    }

    /// <summary>
    /// 按成交类型更新单基金的份额及累计买入成本、费用、赎回、分红与转换金额。
    /// </summary>
    private static void ApplyFundDeal(LegacyAccountDealRecord deal, FundAccum accum)
    {
        // Codes without a case, including 51 and 52, change nothing in the accumulator.
        switch (deal.DealType)
        {
            case DealSubscribe:
            case DealPurchase:
            case DealTimerBuy:
                // Buys record the deal amount as cost and the fee separately.
                accum.Share += deal.Share;
                accum.TotalCost += deal.Amount;
                accum.TotalFee += deal.DealFee;
                break;
            case DealRedeem:
            case DealForceRedeem:
                accum.Share -= deal.Share;
                // Reductions snap a remaining share within ShareEpsilon to exactly 0 so closes are
                // detected; increases are not snapped.
                if (Math.Abs(accum.Share) < ShareEpsilon) accum.Share = 0m;
                accum.TotalRedeem += deal.Amount;
                accum.TotalFee += deal.DealFee;
                break;
            case DealConvertOut:
                accum.Share -= deal.Share;
                if (Math.Abs(accum.Share) < ShareEpsilon) accum.Share = 0m;
                accum.ConvertOut += deal.Amount;
                break;
            case DealConvertIn:
                accum.Share += deal.Share;
                accum.ConvertIn += deal.Amount;
                break;
            // Cash dividends change only the dividend total, never shares.
            case DealDividendCash:
                accum.TotalDividend += deal.Amount;
                break;
            case DealDividendReinvest:
            case DealForceInc:
                accum.Share += deal.Share;
                break;
            case DealSplit:
                // A split with a positive ratio multiplies the current balance, so 1000 shares at
                // ratio 2 become 2000; otherwise the deal's share is added as an increment.
                if (deal.SplitProp is > 0m and var prop)
                {
                    accum.Share *= prop;
                }
                else
                {
                    accum.Share += deal.Share;
                }
                break;
            case DealForceDec:
                accum.Share -= deal.Share;
                if (Math.Abs(accum.Share) < ShareEpsilon) accum.Share = 0m;
                break;
            case DealUpdateHbShare:
                // Type 10 replaces the balance with the deal's share rather than adjusting it.
                accum.Share = deal.Share;
                break;
        }
    }

    /// <summary>
    /// 单笔成交对账户现金余额的影响（不计 DealFee）：
    /// 入金/赎回/转换转出/现金分红/强减/强制赎回为正，出金/认购/申购/定投/转换转入/强增为负，其余为 0。
    /// </summary>
    private static decimal ResolveDealCashFlow(LegacyAccountDealRecord deal) => deal.DealType switch
    {
        DealDeposit => deal.Amount,
        DealWithdraw => -deal.Amount,
        DealSubscribe or DealPurchase or DealConvertIn or DealTimerBuy => -deal.Amount,
        DealRedeem or DealConvertOut or DealDividendCash or DealForceRedeem => deal.Amount,
        DealForceInc => -deal.Amount,
        DealForceDec => deal.Amount,
        _ => 0m
    };

    /// <summary>
    /// 统计 (fromExclusive, toInclusive] 区间内的资金流：
    /// CashFlow 为入金(51)/出金(52)净额；ExternalFlow 为基金申购/转入为正、赎回/转出/现金分红为负的净额。
    /// </summary>
    private static (decimal CashFlow, decimal ExternalFlow) SumFlows(
        LegacyAccountFileAccount account, int fromExclusive, int toInclusive)
    {
        var cashNet = 0m;
        var extNet = 0m;
        // Deals are summed without sorting, since only totals are taken.
        foreach (var deal in account.Deals)
        {
            if (deal.TradeDate <= fromExclusive || deal.TradeDate > toInclusive)
            {
                continue;
            }
            // Deposits add to the first total and withdrawals subtract from it.
            if (deal.DealType is DealDeposit or DealWithdraw)
            {
                cashNet += ResolveDealCashFlow(deal);
            }
            // Every deal in range also feeds the fund total, which is 0 for types outside
            // ResolveFundExternalFlow. Example: over (20240101, 20240131] a 1000 deposit and an
            // 800 purchase give (1000, 800).
            extNet += ResolveFundExternalFlow(deal);
        }
        return (cashNet, extNet);
    }

    /// <summary>基金份额交易范畴现金流：认购/申购/转换转入/定投计正，赎回/转换转出/现金分红/强制赎回计负。</summary>
    private static decimal ResolveFundExternalFlow(LegacyAccountDealRecord deal) => deal.DealType switch
    {
        DealSubscribe or DealPurchase or DealConvertIn or DealTimerBuy => deal.Amount,
        DealRedeem or DealConvertOut or DealDividendCash or DealForceRedeem => -deal.Amount,
        _ => 0m
    };

    /// <summary>
    /// Only cash dividends count toward the account dividend total; reinvested dividends add shares
    /// instead.
    /// </summary>
    private static decimal GetDividendDelta(LegacyAccountDealRecord deal) => deal.DealType == DealDividendCash ? deal.Amount : 0m;

    /// <summary>
    /// Forced redemptions count as redemptions; conversions out do not.
    /// </summary>
    private static decimal GetRedeemDelta(LegacyAccountDealRecord deal) => deal.DealType is DealRedeem or DealForceRedeem ? deal.Amount : 0m;

    /// <summary>
    /// Example: 2024-03-05 becomes 20240305.
    /// </summary>
    private static int ToYyyymmdd(DateTime date) => date.Year * 10000 + date.Month * 100 + date.Day;

    private static DateTime? FromYyyymmdd(int yyyymmdd)
    {
        // Values below 19000101, including 0 for no date, map to null.
        if (yyyymmdd < 19000101)
        {
            return null;
        }
        var y = yyyymmdd / 10000;
        var m = (yyyymmdd / 100) % 100;
        var d = yyyymmdd % 100;
        // Impossible dates such as 20240230 throw in the DateTime constructor and come back as
        // null.
        try
        {
            return new DateTime(y, m, d);
        }
        catch
        {
            return null;
        }
    }

    private static int ShiftYyyymmdd(int yyyymmdd, Func<DateTime, DateTime> shift)
    {
        // An unparseable input is returned unchanged, so the previous day of a bad date is the
        // date itself.
        var date = FromYyyymmdd(yyyymmdd);
        return date is null ? yyyymmdd : ToYyyymmdd(shift(date.Value));
    }

    /// <summary>周期对比列：标签与由统计日推算期初日的规则。</summary>
    private static readonly (string Label, Func<DateTime, DateTime> Calc)[] PeriodDefs =
    [
        ("周收益", d => d.AddDays(-7)),
        ("月收益", d => d.AddMonths(-1)),
        ("季度收益", d => d.AddMonths(-3)),
        ("半年收益", d => d.AddMonths(-6)),
        ("年收益", d => d.AddYears(-1)),
        ("两年收益", d => d.AddYears(-2)),
        ("三年收益", d => d.AddYears(-3)),
        ("五年收益", d => d.AddYears(-5)),
        ("今年收益", d => new DateTime(d.Year, 1, 1))
    ];

    /// <summary>
    /// Mutable per-fund running totals, updated in place through ApplyFundDeal; the money fields
    /// are cumulative sums of deal amounts and never decrease.
    /// </summary>
    private sealed class FundAccum
    {
        /// <summary>
        /// Running share balance; reductions beyond the holding can drive it negative, apart from
        /// the epsilon snap to zero.
        /// </summary>
        public decimal Share;
        public decimal TotalCost;
        public decimal TotalFee;
        public decimal TotalRedeem;
        public decimal TotalDividend;
        public decimal ConvertIn;
        public decimal ConvertOut;
        // 最近一次份额变动的交易日及变动后份额，供货币基金结转推算
        public int AnchorYmd;
        public decimal AnchorShare;
    }

    /// <summary>
    /// Holdings is always a subset of FundSlices, and both are sorted by market value, largest
    /// first.
    /// </summary>
    private sealed record SnapshotBuild(
        LegacyAccountPointStats Point,
        IReadOnlyList<LegacyAccountHoldingSlice> Holdings,
        IReadOnlyList<LegacyAccountHoldingSlice> FundSlices);
}
