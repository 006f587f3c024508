/*
 * Turns an account session plus either a remote read model or legacy local statistics into one
 * AccountAssetsState for the assets pages. Build picks the data source, with legacy stats winning
 * over the read model. It then derives snapshot figures. On holdings pages it maps or filters
 * positions, fills names and invest metadata from the fund catalog and appends a totals row. On
 * other page kinds it filters transactions by page kind and trade-flow options instead. Each
 * status text is chosen from refresh state and data source, and a non-blank caller override
 * replaces it; every helper is static and keeps no state between calls.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public sealed class AccountAssetsPresenter
{
    /// <summary>
    /// Only session is required. When legacyStats is present it supplies every figure and readModel
    /// is ignored apart from the hint and status fallbacks. When both are null the snapshot is
    /// zeros and empty strings, and the state reports no snapshot.
    /// </summary>
    public AccountAssetsState Build(
        AccountSessionState session,
        AccountReadModel? readModel,
        string? hintTextOverride = null,
        bool isRefreshInProgress = false,
        string? refreshStatusTextOverride = null,
        string? realtimeModeTextOverride = null,
        LegacyAccountOverviewStats? legacyStats = null,
        AccountAssetsPageKind pageKind = AccountAssetsPageKind.Holdings,
        IFundCatalog? fundCatalog = null,
        DateTimeOffset? historyAsOfDate = null,
        DateTimeOffset? historyAsOfPickerPrefill = null,
        bool historyHideRedeem = false,
        AccountTradeFlowFilterOptions? tradeFlowFilter = null,
        bool holdingsHideZeroShare = true)
    {
        ArgumentNullException.ThrowIfNull(session);

        // This flag is true for legacy data as well, even though it feeds HasRemoteSnapshot.
        var hasSnapshot = readModel is not null || legacyStats is not null;
        // Negative legacy values clamp to zero before summing. For example, cash -5 and market
        // value 120 give localCash 0 and localFunds 120.
        var localMarket = legacyStats is not null ? Math.Max(0m, legacyStats.FundMarketValue) : 0m;
        var localCash = legacyStats is not null ? Math.Max(0m, legacyStats.CashBalance) : 0m;
        var localFunds = localCash + localMarket;

        // The legacy snapshot is rebuilt from the clamped local sums. A remote snapshot keeps its
        // own profit and version but has TotalAsset and AvailableCash clamped at zero. With
        // neither source the snapshot is all zeros and empty strings.
        var snapshot = legacyStats is not null
            ? new AccountSnapshot(
                TraceId: "legacy-accountdata",
                TotalAsset: localFunds,
                AvailableCash: localCash,
                TotalProfit: legacyStats.TotalProfit,
                UpdatedAt: FormatLegacyUpdatedAt(legacyStats.StatDate),
                SnapshotVersion: "legacy")
            : readModel?.Snapshot is { } remote
                ? remote with { TotalAsset = Math.Max(0m, remote.TotalAsset), AvailableCash = Math.Max(0m, remote.AvailableCash) }
                : new AccountSnapshot(TraceId: string.Empty, TotalAsset: 0m, AvailableCash: 0m, TotalProfit: 0m, UpdatedAt: string.Empty, SnapshotVersion: string.Empty);

        var isHoldingsPage = pageKind is AccountAssetsPageKind.Holdings or AccountAssetsPageKind.HistoryHoldings;

        // Legacy data maps holding slices, which applies its own zero-share and redeem rules.
        // Remote positions only get zero-share rows dropped. Both are then enriched from the
        // catalog. Non-holdings pages get an empty list, so no totals row is built for them.
        var enrichedPositions = isHoldingsPage
            ? EnrichPositions(
                legacyStats is not null
                    ? MapLegacyPositions(legacyStats, pageKind, holdingsHideZeroShare, historyHideRedeem)
                    : FilterRemoteZeroSharePositions(readModel?.Positions ?? Array.Empty<AccountPositionItem>(), holdingsHideZeroShare),
                fundCatalog)
            : Array.Empty<AccountPositionItem>();
        // The count leaves out summary rows, including any summary row already present in remote
        // positions.
        var holdingsCount = enrichedPositions.Count(p => !p.IsSummaryRow);
        var positions = pageKind switch
        {
            AccountAssetsPageKind.Holdings or AccountAssetsPageKind.HistoryHoldings =>
                BuildPositionsWithSummary(enrichedPositions, legacyStats, hasLegacy: legacyStats is not null),
            _ => Array.Empty<AccountPositionItem>()
        };
        var allTransactions = legacyStats is not null
            ? legacyStats.RecentTransactions ?? Array.Empty<AccountTransactionItem>()
            : readModel?.Transactions ?? Array.Empty<AccountTransactionItem>();
        // The default filter has no fund code and both hide flags off, so TradeFlow shows every
        // non-filtered deal.
        tradeFlowFilter ??= new AccountTradeFlowFilterOptions(null, false, false);
        // The filter runs lazily, and Take stops it after 100 matches. TransactionCount still
        // reports the unfiltered allTransactions.Count. For example, 250 deals on TradeFlow give
        // at most 100 rows but a count of 250.
        var filteredAll = FilterTransactions(allTransactions, pageKind, tradeFlowFilter);
        var dealsTake = 100;
        var deals = filteredAll.Take(dealsTake).ToList();

        var pageTitle = AccountWorkbenchPageKindResolver.AssetsTitle(pageKind);
        var pageSub = AccountWorkbenchPageKindResolver.AssetsSubtitle(pageKind);

        // Hint precedence is: refreshing first, then legacy data (with distinct copy for history
        // replay), then a loaded remote snapshot, then a missing snapshot.
        var pageHint = isRefreshInProgress
            ? AccountStatusCopyPresenter.PageRefreshing(pageTitle)
            : legacyStats is not null
                ? pageKind == AccountAssetsPageKind.HistoryHoldings
                    ? AccountStatusCopyPresenter.PageHistoryReplayLocalAccountsJson(pageTitle)
                    : AccountStatusCopyPresenter.PageUsedLocalAccountsJson(pageTitle)
                : readModel is not null
                    ? AccountStatusCopyPresenter.SnapshotLoaded
                    : AccountStatusCopyPresenter.SnapshotMissing;
        // A whitespace-only override is ignored; a real override is trimmed.
        var resolvedHintText = string.IsNullOrWhiteSpace(hintTextOverride) ? pageHint : hintTextOverride.Trim();

        // Legacy status formats StatDate through the same helper as the snapshot. Remote status
        // uses the snapshot time, or the unknown-time copy when that time is blank.
        var refreshDoneStatus = isRefreshInProgress
            ? AccountStatusCopyPresenter.RefreshInProgress
            : legacyStats is not null
                ? AccountStatusCopyPresenter.FormatRecentRefreshLocalStats(FormatLegacyUpdatedAt(legacyStats.StatDate))
                : readModel is not null
                    ? string.IsNullOrWhiteSpace(snapshot.UpdatedAt)
                        ? AccountStatusCopyPresenter.RefreshDoneUnknownTime
                        : AccountStatusCopyPresenter.FormatRecentRefreshAt(snapshot.UpdatedAt)
                    : AccountStatusCopyPresenter.RefreshNever;
        var resolvedRefreshStatusText = string.IsNullOrWhiteSpace(refreshStatusTextOverride) ? refreshDoneStatus : refreshStatusTextOverride.Trim();

        var resolvedRealtimeModeText = string.IsNullOrWhiteSpace(realtimeModeTextOverride)
            ? AccountStatusCopyPresenter.RealtimeModeUnset
            : realtimeModeTextOverride.Trim();

        // In the remote path the report bar has no market value, dividend, cost or redeem figures,
        // so those are zero and the profit rate is null. Legacy values reuse the clamped local
        // sums.
        return new AccountAssetsState(
            IsLoggedIn: session.IsLoggedIn,
            LoginStatusText: AccountStatusCopyPresenter.ResolveSessionLabel(session.IsLoggedIn, false),
            IsRefreshInProgress: isRefreshInProgress,
            UserName: session.UserName,
            UserId: session.UserId,
            LoginId: session.LoginId,
            ConnectionText: session.ConnectionText,
            HasRemoteSnapshot: hasSnapshot,
            SnapshotVersion: snapshot.SnapshotVersion,
            SnapshotUpdatedAt: snapshot.UpdatedAt,
            TotalAsset: snapshot.TotalAsset,
            AvailableCash: snapshot.AvailableCash,
            TotalProfit: snapshot.TotalProfit,
            PositionCount: holdingsCount,
            TransactionCount: allTransactions.Count,
            Positions: positions,
            Transactions: deals,
            HintText: resolvedHintText,
            RefreshStatusText: resolvedRefreshStatusText,
            RealtimeModeText: resolvedRealtimeModeText,
            PageKind: pageKind,
            PageTitle: pageTitle,
            PageSubtitle: pageSub,
            ShowHistoryToolbar: pageKind == AccountAssetsPageKind.HistoryHoldings,
            HistoryAsOfDate: historyAsOfDate,
            HistoryAsOfPickerPrefill: historyAsOfPickerPrefill,
            HistoryHideRedeem: historyHideRedeem,
            ShowFlowOpsToolbar: AccountAssetsFlowOpsToolbarPresenter.ShowOpsToolbar(pageKind),
            ShowTradeFlowFilters: AccountAssetsFlowOpsToolbarPresenter.ShowTradeFilters(pageKind),
            TradeFundFilter: tradeFlowFilter.FundCodeFilter ?? string.Empty,
            TradeHideDividendSplit: tradeFlowFilter.HideDividendSplit,
            TradeHideCash: tradeFlowFilter.HideCashDeals,
            HoldingsHideZeroShare: holdingsHideZeroShare,
            ShowHoldingsReportBar: isHoldingsPage,
            ReportBarTotalAsset: legacyStats is not null ? localFunds : Math.Max(0m, snapshot.TotalAsset),
            ReportBarFundMarketValue: legacyStats is not null ? localMarket : 0m,
            ReportBarTotalDividend: legacyStats?.TotalDividend ?? 0m,
            ReportBarTotalProfit: legacyStats?.TotalProfit ?? snapshot.TotalProfit,
            ReportBarTotalCost: legacyStats?.TotalCost ?? 0m,
            ReportBarCashBalance: legacyStats is not null ? localCash : Math.Max(0m, snapshot.AvailableCash),
            ReportBarTotalRedeem: legacyStats?.TotalRedeem ?? 0m,
            ReportBarTotalProfitRatePercent: legacyStats?.TotalProfitRatePercent);
    }

    /// <summary>
    /// This is an iterator, so nothing runs until the caller enumerates. Holdings pages yield
    /// nothing. CashFlow keeps only cash deals. TradeFlow applies the hide flags and the fund
    /// filter. Any other page kind yields nothing.
    /// </summary>
    private static IEnumerable<AccountTransactionItem> FilterTransactions(
        IReadOnlyList<AccountTransactionItem> source,
        AccountAssetsPageKind pageKind,
        AccountTradeFlowFilterOptions filter)
    {
        if (pageKind is AccountAssetsPageKind.Holdings or AccountAssetsPageKind.HistoryHoldings)
            yield break;

        // The fund filter is trimmed once here, so per-item comparisons use the trimmed value.
        var cashOnly = pageKind == AccountAssetsPageKind.CashFlow;
        var fundFilter = (filter.FundCodeFilter ?? string.Empty).Trim();
        foreach (var item in source)
        {
            var isCash = IsCashBizType(item.BizType);
            if (cashOnly)
            {
                if (!isCash)
                    continue;
            }
            else
            {
                // This skip is reached by every non-cash page kind other than TradeFlow, which is
                // how those kinds end up empty.
                if (pageKind != AccountAssetsPageKind.TradeFlow)
                    continue;
                if (filter.HideCashDeals && isCash)
                    continue;
                if (filter.HideDividendSplit && IsDividendOrSplitBizType(item.BizType))
                    continue;
                // The fund code must equal the filter or start with it, ignoring case. For
                // example, filter "16" keeps "160119" and "16" but drops "016". An empty filter
                // keeps every row.
                if (fundFilter.Length > 0
                    && !string.Equals(item.FundCode?.Trim(), fundFilter, StringComparison.OrdinalIgnoreCase)
                    && !(item.FundCode ?? string.Empty).Trim().StartsWith(fundFilter, StringComparison.OrdinalIgnoreCase))
                    continue;
            }

            yield return item;
        }
    }

    /// <summary>
    /// This matches either the upper-cased code or the exact display copy. Deals stored with either
    /// the code or the label are therefore treated as cash.
    /// </summary>
    private static bool IsCashBizType(string? bizType)
    {
        var raw = (bizType ?? string.Empty).Trim();
        var code = raw.ToUpperInvariant();
        return code is "DEPOSIT" or "WITHDRAW"
               || raw == AccountDealCopyPresenter.Deposit
               || raw == AccountDealCopyPresenter.Withdraw;
    }

    /// <summary>
    /// This also accepts either the code in any case or the exact display label for cash dividend,
    /// reinvested dividend and split.
    /// </summary>
    internal static bool IsDividendOrSplitBizType(string? bizType)
    {
        var raw = (bizType ?? string.Empty).Trim();
        var code = raw.ToUpperInvariant();
        return code is "DIVIDEND" or "DIVIDEND_REINVEST" or "SPLIT"
               || raw == AccountDealCopyPresenter.DividendCash
               || raw == AccountDealCopyPresenter.DividendReinvest
               || raw == AccountDealCopyPresenter.Split;
    }

    /// <summary>
    /// Summary rows are always kept. When nothing is removed, the original list instance is
    /// returned rather than the copy.
    /// </summary>
    private static IReadOnlyList<AccountPositionItem> FilterRemoteZeroSharePositions(
        IReadOnlyList<AccountPositionItem> positions,
        bool holdingsHideZeroShare)
    {
        if (!holdingsHideZeroShare || positions.Count == 0)
            return positions;

        var kept = new List<AccountPositionItem>(positions.Count);
        foreach (var item in positions)
        {
            if (item.IsSummaryRow || !IsDisplayZeroSharePosition(item.Quantity))
                kept.Add(item);
        }

        return kept.Count != positions.Count ? kept : positions;
    }

    /// <summary>
    /// Zero is judged after rounding to two places, half away from zero. So 0.004 counts as zero,
    /// while 0.005 rounds to 0.01 and does not.
    /// </summary>
    private static bool IsDisplayZeroSharePosition(decimal quantity)
        => decimal.Round(quantity, 2, MidpointRounding.AwayFromZero) == 0m;

    /// <summary>
    /// Every mapped row gets the same UpdatedAt, taken from StatDate. Redeemed (zero-share) rows
    /// are dropped only on the history page when historyHideRedeem is set.
    /// </summary>
    private static IReadOnlyList<AccountPositionItem> MapLegacyPositions(
        LegacyAccountOverviewStats legacy,
        AccountAssetsPageKind pageKind,
        bool holdingsHideZeroShare,
        bool historyHideRedeem)
    {
        var updatedAt = FormatLegacyUpdatedAt(legacy.StatDate);
        // With zero-share hiding on, or with no FundSlices, Holdings is used. Otherwise FundSlices
        // is used, which is how zero-share rows reappear when hiding is off.
        var source = holdingsHideZeroShare || legacy.FundSlices is null
            ? legacy.Holdings
            : legacy.FundSlices;
        return source
            .Where(h => !(historyHideRedeem && pageKind == AccountAssetsPageKind.HistoryHoldings && IsDisplayZeroSharePosition(h.Share)))
            .Select(h => MapHoldingSlice(h, updatedAt))
            .ToList();
    }

    /// <summary>
    /// A non-positive UnitNav becomes null. Each period comparison passes through MapCmp, so a
    /// missing comparison stays null.
    /// </summary>
    private static AccountPositionItem MapHoldingSlice(
        LegacyAccountHoldingSlice h,
        string updatedAt)
        => new(
            FundCode: h.FundCode,
            FundName: h.FundName,
            Quantity: h.Share,
            MarketValue: h.MarketValue,
            ProfitLoss: h.ProfitLoss,
            UpdatedAt: updatedAt,
            UnitNav: h.UnitNav > 0m ? h.UnitNav : null,
            TotalInvest: h.TotalInvest,
            NavChangePct: h.NavChangePct,
            DayProfit: h.DayProfit,
            DayMarketReturnPct: h.DayMarketReturnPct,
            DayAssetReturnPct: h.DayAssetReturnPct,
            Cost: h.Cost,
            TotalRedeem: h.TotalRedeem,
            TotalDividend: h.TotalDividend,
            ConvertOut: h.ConvertOut,
            ConvertIn: h.ConvertIn,
            PeriodProfit: h.PeriodProfit,
            PeriodYieldPct: h.PeriodYieldPct,
            PeriodCostNav: h.PeriodCostNav,
            PeriodCost: h.PeriodCost,
            PeriodInvest: h.PeriodInvest,
            PeriodRedeem: h.PeriodRedeem,
            PeriodDividend: h.PeriodDividend,
            PeriodConvertOut: h.PeriodConvertOut,
            PeriodConvertIn: h.PeriodConvertIn,
            WeekCmp: MapCmp(h.WeekCmp),
            MonthCmp: MapCmp(h.MonthCmp),
            QuarterCmp: MapCmp(h.QuarterCmp),
            HalfYearCmp: MapCmp(h.HalfYearCmp),
            YearCmp: MapCmp(h.YearCmp),
            ThisYearCmp: MapCmp(h.ThisYearCmp),
            TwoYearCmp: MapCmp(h.TwoYearCmp),
            ThreeYearCmp: MapCmp(h.ThreeYearCmp),
            FiveYearCmp: MapCmp(h.FiveYearCmp),
            IsSummaryRow: false,
            AutoCarryDelta: h.AutoCarryDelta,
            MoneyAnnualizedPct: h.MoneyAnnualizedPct);

    private static AccountHoldingPeriodCmpItem? MapCmp(LegacyAccountHoldingPeriodCmp? cmp)
        => cmp is null
            ? null
            : new AccountHoldingPeriodCmpItem(
                Profit: cmp.Profit,
                AssetReturnPct: cmp.AssetReturnPct,
                MarketReturnPct: cmp.MarketReturnPct);

    /// <summary>
    /// Appends one totals row; with no positions, or with an incoming totals row, nothing is
    /// appended, so an empty page shows no lone totals row.
    /// </summary>
    private static IReadOnlyList<AccountPositionItem> BuildPositionsWithSummary(
        IReadOnlyList<AccountPositionItem> positions,
        LegacyAccountOverviewStats? legacy,
        bool hasLegacy)
    {
        if (positions.Count == 0)
            return positions;

        var list = new List<AccountPositionItem>(positions.Count + 1);
        list.AddRange(positions);

        // The legacy totals row takes market value, profit, cost, redeem and dividend from the
        // account-level stats. Quantity, day profit and period figures are summed over the rows,
        // with null period values counted as zero.
        if (hasLegacy && legacy is not null)
        {
            list.Add(new AccountPositionItem(
                FundCode: string.Empty,
                FundName: AccountStatusCopyPresenter.SummaryRowLabel,
                Quantity: positions.Sum(p => p.Quantity),
                MarketValue: legacy.FundMarketValue,
                ProfitLoss: legacy.TotalProfit,
                UpdatedAt: FormatLegacyUpdatedAt(legacy.StatDate),
                TotalInvest: legacy.TotalCost,
                Cost: legacy.TotalCost,
                TotalRedeem: legacy.TotalRedeem,
                TotalDividend: legacy.TotalDividend,
                DayProfit: positions.Sum(p => p.DayProfit ?? 0m),
                PeriodProfit: positions.Sum(p => p.PeriodProfit ?? 0m),
                PeriodCost: positions.Sum(p => p.PeriodCost ?? 0m),
                PeriodInvest: positions.Sum(p => p.PeriodInvest ?? 0m),
                PeriodRedeem: positions.Sum(p => p.PeriodRedeem ?? 0m),
                PeriodDividend: positions.Sum(p => p.PeriodDividend ?? 0m),
                PeriodConvertOut: positions.Sum(p => p.PeriodConvertOut ?? 0m),
                PeriodConvertIn: positions.Sum(p => p.PeriodConvertIn ?? 0m),
                IsSummaryRow: true,
                AutoCarryDelta: 0m));
            return list;
        }

        // When remote data already carries a totals row, the list is returned as is, so no second
        // totals row is added.
        if (positions.Any(p => p.IsSummaryRow))
            return positions;

        // The remote totals row sums only MarketValue and ProfitLoss. Quantity is fixed at zero
        // and UpdatedAt is left empty.
        list.Add(new AccountPositionItem(
            FundCode: string.Empty,
            FundName: AccountStatusCopyPresenter.SummaryRowLabel,
            Quantity: 0m,
            MarketValue: positions.Sum(p => p.MarketValue),
            ProfitLoss: positions.Sum(p => p.ProfitLoss),
            UpdatedAt: string.Empty,
            IsSummaryRow: true,
            AutoCarryDelta: 0m));
        return list;
    }

    /// <summary>
    /// A name comes from the row, then from the catalog, then from the trimmed fund code. Non-blank
    /// catalog meta overrides the row's invest type and style. Summary rows pass through untouched.
    /// Rows whose values do not change keep their original instance.
    /// </summary>
    private static IReadOnlyList<AccountPositionItem> EnrichPositions(
        IReadOnlyList<AccountPositionItem> positions,
        IFundCatalog? fundCatalog)
    {
        if (positions.Count == 0)
            return positions;

        return positions
            .Select(p =>
            {
                if (p.IsSummaryRow)
                    return p;

                var fundName = NullIfWhiteSpace(p.FundName) ?? string.Empty;
                var investType = NullIfWhiteSpace(p.InvestType);
                var investStyle = NullIfWhiteSpace(p.InvestStyle);

                if (fundCatalog is not null)
                {
                    // The catalog name is looked up only when the row has no usable name, so a
                    // name on the row always wins.
                    if (string.IsNullOrEmpty(fundName)
                        && fundCatalog.TryGetName(p.FundCode, out var catalogName)
                        && !string.IsNullOrWhiteSpace(catalogName))
                    {
                        fundName = catalogName.Trim();
                    }

                    if (fundCatalog.TryGetMeta(p.FundCode, out var meta))
                    {
                        investType = NullIfWhiteSpace(meta.InvestType) ?? investType;
                        investStyle = NullIfWhiteSpace(meta.InvestStyle) ?? investStyle;
                    }
                }

                // For example, a blank name with no catalog entry and code " ABC " yields the name
                // "ABC".
                if (string.IsNullOrEmpty(fundName))
                    fundName = string.IsNullOrWhiteSpace(p.FundCode) ? string.Empty : p.FundCode.Trim();

                // A row named " X " becomes "X" and fails this check, so it is copied with the
                // trimmed name.
                if (fundName == p.FundName && investType == p.InvestType && investStyle == p.InvestStyle)
                    return p;

                return p with { FundName = fundName, InvestType = investType, InvestStyle = investStyle };
            })
            .ToList();
    }

    private static string? NullIfWhiteSpace(string? text)
        => string.IsNullOrWhiteSpace(text) ? null : text.Trim();

    /// <summary>
    /// The integer is read as year, month and day digits: division by 10000 gives the year,
    /// (n/100)%100 the month, and n%100 the day. The result is formatted as year-month-day.
    /// </summary>
    private static string FormatLegacyUpdatedAt(int yyyymmdd)
    {
        // Zero and any value below the lower bound fall back to today's local date.
        if (yyyymmdd < 19000101)
            return DateTime.Today.ToString("yyyy-MM-dd");

        var y = yyyymmdd / 10000;
        var m = (yyyymmdd / 100) % 100;
        var d = yyyymmdd % 100;
        try
        {
            return new DateTime(y, m, d).ToString("yyyy-MM-dd");
        }
        catch
        {
            return yyyymmdd.ToString();
        }
    }
}
