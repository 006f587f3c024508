namespace Mivarel.Application.Accounts
{
    /// <summary>
    /// Holds an account candidate: its name, strategy, total position and available cash, plus two
    /// derived strings for showing it.
    /// </summary>
    public sealed record SuggestedAccount(
        string AccountName,
        string Strategy,
        decimal TotalPosition,
        decimal AvailableCash)
    {
        /// <summary>
        /// A null, empty or whitespace-only name falls back to Strategy. Otherwise the name is
        /// trimmed, so "  Core " shows as "Core". Strategy is used as given, without trimming.
        /// </summary>
        public string DisplayName => string.IsNullOrWhiteSpace(AccountName) ? Strategy : AccountName.Trim();
        /// <summary>
        /// With a name "Core" and strategy "Growth" this gives "Core / Growth". With a blank name
        /// it is just the strategy, with no separator.
        /// </summary>
        public string Label => string.IsNullOrWhiteSpace(AccountName)
            ? Strategy
            : $"{AccountName.Trim()} / {Strategy}";
    }

    /// <summary>
    /// Carries account totals, daily income and period profit for one strategy. Date is nullable,
    /// so readers must handle a summary that has no date.
    /// </summary>
    public sealed record AccountDashboardSummary(
        string Strategy,
        decimal TotalAssets,
        decimal TotalPosition,
        decimal AvailableCash,
        decimal PendingRedeemFunds,
        decimal TodayPositionIncome,
        decimal TodayCashIncome,
        decimal TodayTotalIncome,
        DateOnly? Date,
        string CalcMethod,
        string EastmoneyRef,
        decimal TotalCost,
        decimal TotalProfitLoss,
        decimal HoldingReturnPct,
        decimal PositionWeightPct,
        decimal CashWeightPct,
        decimal PeriodProfit,
        decimal PeriodYieldPct);

    /// <summary>
    /// Only the first six values are required; the rest default to null or zero. The nine
    /// period-comparison items default to null despite their non-nullable type, so code reading
    /// them must check for null when they were not supplied.
    /// </summary>
    public sealed record AccountPositionItem(
        string FundCode,
        string FundName,
        decimal Quantity,
        decimal MarketValue,
        decimal ProfitLoss,
        string UpdatedAt,
        decimal? UnitNav = null,
        decimal TotalInvest = 0,
        string? InvestType = null,
        string? InvestStyle = null,
        decimal? NavChangePct = null,
        decimal? DayProfit = null,
        decimal? DayMarketReturnPct = null,
        decimal? DayAssetReturnPct = null,
        decimal Cost = 0,
        decimal TotalRedeem = 0,
        decimal TotalDividend = 0,
        decimal ConvertOut = 0,
        decimal ConvertIn = 0,
        decimal? PeriodProfit = null,
        decimal? PeriodYieldPct = null,
        decimal? PeriodCostNav = null,
        decimal? PeriodCost = null,
        decimal? PeriodInvest = null,
        decimal? PeriodRedeem = null,
        decimal? PeriodDividend = null,
        decimal? PeriodConvertOut = null,
        decimal? PeriodConvertIn = null,
        AccountHoldingPeriodCmpItem WeekCmp = null!,
        AccountHoldingPeriodCmpItem MonthCmp = null!,
        AccountHoldingPeriodCmpItem QuarterCmp = null!,
        AccountHoldingPeriodCmpItem HalfYearCmp = null!,
        AccountHoldingPeriodCmpItem YearCmp = null!,
        AccountHoldingPeriodCmpItem ThisYearCmp = null!,
        AccountHoldingPeriodCmpItem TwoYearCmp = null!,
        AccountHoldingPeriodCmpItem ThreeYearCmp = null!,
        AccountHoldingPeriodCmpItem FiveYearCmp = null!,
        bool IsSummaryRow = false,
        decimal AutoCarryDelta = 0,
        decimal? MoneyAnnualizedPct = null);
}
