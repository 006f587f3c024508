/*
 * Immutable snapshot of everything the account-assets view displays: login and refresh status,
 * account identity, remote snapshot details, money totals, position and transaction lists, and
 * per-page toolbar, filter and report-bar settings.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// As a positional record it has value equality and supports with-expressions, though the two lists
/// compare by reference. Omitting the defaulted trailing parameters yields the holdings page with
/// zero-share rows hidden, toolbars and filters off, zero report-bar amounts, and a null profit
/// rate distinct from 0%.
/// </summary>
public sealed record AccountAssetsState(
    bool IsLoggedIn,
    string LoginStatusText,
    bool IsRefreshInProgress,
    string UserName,
    string UserId,
    string LoginId,
    string ConnectionText,
    bool HasRemoteSnapshot,
    string SnapshotVersion,
    string SnapshotUpdatedAt,
    decimal TotalAsset,
    decimal AvailableCash,
    decimal TotalProfit,
    int PositionCount,
    int TransactionCount,
    IReadOnlyList<AccountPositionItem> Positions,
    IReadOnlyList<AccountTransactionItem> Transactions,
    string RefreshStatusText,
    string RealtimeModeText,
    string HintText,
    AccountAssetsPageKind PageKind = AccountAssetsPageKind.Holdings,
    string PageTitle = "基金持仓",
    string PageSubtitle = "",
    bool ShowHistoryToolbar = false,
    DateTimeOffset? HistoryAsOfDate = null,
    DateTimeOffset? HistoryAsOfPickerPrefill = null,
    bool HistoryHideRedeem = false,
    bool ShowFlowOpsToolbar = false,
    bool ShowTradeFlowFilters = false,
    string TradeFundFilter = "",
    bool TradeHideDividendSplit = false,
    bool TradeHideCash = false,
    bool HoldingsHideZeroShare = true,
    bool ShowHoldingsReportBar = false,
    decimal ReportBarTotalAsset = 0m,
    decimal ReportBarFundMarketValue = 0m,
    decimal ReportBarTotalDividend = 0m,
    decimal ReportBarTotalProfit = 0m,
    decimal ReportBarTotalCost = 0m,
    decimal ReportBarCashBalance = 0m,
    decimal ReportBarTotalRedeem = 0m,
    decimal? ReportBarTotalProfitRatePercent = null);
