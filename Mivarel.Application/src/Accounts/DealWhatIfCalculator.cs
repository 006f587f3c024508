/*
 * Replays one fund's deal list through LegacyAccountStatCalculator to produce a holding-and-profit
 * summary plus a date-sorted list of deals. Simulate wraps the deals in a throwaway account.
 * Unless a resolver is passed in, it builds a latest-NAV map and a per-date NAV resolver from the
 * deals themselves, then reads the matching holding from the stat result. Missing holding values
 * fall back to deal sums or the supplied latest NAV.
 */
namespace Mivarel.Application.Accounts;

/// <summary>
/// 单只标的假设交易计算：按给定成交记录重算份额与收益。
/// </summary>
public static class DealWhatIfCalculator
{
    /// <summary>
    /// Share size at or below which the holding counts as empty, so CostNav is never computed from
    /// a near-zero share.
    /// </summary>
    private static readonly decimal DealNumericShareZero = 0.01m;

    public static DealWhatIfResult Simulate(
        IReadOnlyList<LegacyAccountDealRecord> deals,
        string fundCode,
        string fundName,
        decimal latestUnitNav,
        int latestNavDateYyyymmdd,
        Func<int, IReadOnlyDictionary<string, decimal>>? resolveUnitNavAsOf = null)
    {
        ArgumentNullException.ThrowIfNull(deals);
        // An empty list returns before the stat calculator runs, giving an all-zero row, no deal
        // rows and an explanatory message.
        if (deals.Count == 0)
        {
            return new DealWhatIfResult(
                new DealWhatIfProfitRow(0, null, 0m, 0m, 0m, 0m, null, 0m, null, 0m, 0m),
                Array.Empty<DealWhatIfDealRow>(),
                "没有可模拟的交易。");
        }

        var code = (fundCode ?? string.Empty).Trim();
        var account = new LegacyAccountFileAccount(
            "交易计算器",
            1,
            33,
            deals,
            Remark: "",
            Phone: "",
            RiskTolerance: ClientRiskTolerance.Unspecified);

        // The supplied latest NAV is stored for the requested code first. Other codes take the
        // positive NetNav of their first deal in list order, because an existing key is never
        // overwritten.
        var latestMap = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        if (code.Length > 0 && latestUnitNav > 0m)
            latestMap[code] = latestUnitNav;
        foreach (var d in deals)
        {
            if (string.IsNullOrWhiteSpace(d.FundCode)) continue;
            if (d.NetNav is not > 0m) continue;
            var id = d.FundCode.Trim();
            if (!latestMap.ContainsKey(id))
                latestMap[id] = d.NetNav.Value;
        }

        var nameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (code.Length > 0)
            nameMap[code] = string.IsNullOrWhiteSpace(fundName) ? code : fundName.Trim();

        // The default resolver scans this code's deals dated on or before the as-of date. Once it
        // has a value, it skips deals earlier than the latest qualifying date, so the last-listed
        // deal on that date wins. With no such deal it falls back to latestMap, and it returns the
        // whole latestMap when the code is empty.
        Func<int, IReadOnlyDictionary<string, decimal>> navResolver = resolveUnitNavAsOf
            ?? (asOfDate =>
            {
                var nav = decimal.Zero;
                foreach (var d in deals)
                {
                    if (string.IsNullOrWhiteSpace(d.FundCode)) continue;
                    if (code.Length > 0 && !string.Equals(d.FundCode.Trim(), code, StringComparison.OrdinalIgnoreCase)) continue;
                    if (d.NetNav is not > 0m || d.TradeDate > asOfDate) continue;
                    if (nav > 0m && d.TradeDate < GetDealDateForCode(deals, d.FundCode, asOfDate)) continue;
                    nav = d.NetNav!.Value;
                }
                if (nav <= 0m && latestMap.TryGetValue(code, out var fallback))
                    nav = fallback;
                return nav > 0m && code.Length > 0
                    ? new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase) { [code] = nav }
                    : latestMap;
            });

        // A date after 19000101 is used as given. Otherwise the latest trade date is used: deals
        // on 20240105 and 20240310 give 20240310.
        var statDate = latestNavDateYyyymmdd > 19000101
            ? latestNavDateYyyymmdd
            : deals.Max(d => d.TradeDate);
        var stat = LegacyAccountStatCalculator.Calculate(
            account, latestMap, navResolver, nameMap, null, null, null, statDate);
        // With an empty code, the first holding of any fund is taken.
        var holding = stat.Holdings.FirstOrDefault(h =>
            code.Length == 0
            || string.Equals(h.FundCode, code, StringComparison.OrdinalIgnoreCase));

        var holdShare = holding?.Share ?? 0m;
        var holdMv = holding?.MarketValue ?? 0m;
        // Cost falls back to TotalInvest. TotalInvest in turn falls back to the sum of subscribe
        // and purchase amounts when there is no holding.
        var cost = holding?.Cost ?? holding?.TotalInvest ?? 0m;
        var totalInvest = holding?.TotalInvest
            ?? deals.Where(IsInvestDeal).Sum(d => d.Amount);
        // Example: a cost of 1000 over 500 shares gives 2.0.
        decimal? costNav = holdShare > DealNumericShareZero
            ? cost / holdShare
            : null;
        // The holding's NAV is used when positive, then the supplied latest NAV, otherwise null.
        decimal? unitNav = holding is { UnitNav: > 0m }
            ? holding.UnitNav
            : latestUnitNav > 0m ? latestUnitNav : null;

        var profitRow = new DealWhatIfProfitRow(
            stat.StatDate,
            unitNav,
            holdShare,
            holdMv,
            cost,
            totalInvest,
            costNav,
            stat.TotalProfit,
            stat.TotalProfitRatePercent,
            stat.TotalDividend,
            stat.TotalRedeem);

        // DealId breaks ties between deals on the same day.
        var dealRows = deals
            .OrderBy(d => d.TradeDate)
            .ThenBy(d => d.DealId)
            .Select(ToDealRow)
            .ToList();

        return new DealWhatIfResult(profitRow, dealRows, null);
    }

    private static bool IsInvestDeal(LegacyAccountDealRecord d)
        => d.DealType is LegacyAccountStatCalculator.DealSubscribe or LegacyAccountStatCalculator.DealPurchase;

    /// <summary>
    /// Returns the latest trade date on or before asOfDate among this code's deals with a positive
    /// NetNav, or 0 when there is none. Codes are compared without trimming.
    /// </summary>
    private static int GetDealDateForCode(
        IReadOnlyList<LegacyAccountDealRecord> deals,
        string fundCode,
        int asOfDate)
    {
        var best = 0;
        foreach (var d in deals)
        {
            if (!string.Equals(d.FundCode, fundCode, StringComparison.OrdinalIgnoreCase)) continue;
            if (d.TradeDate > asOfDate) continue;
            if (d.NetNav is not > 0m) continue;
            if (d.TradeDate > best) best = d.TradeDate;
        }
        return best;
    }

    private static DealWhatIfDealRow ToDealRow(LegacyAccountDealRecord d)
        => new(
            d.TradeDate,
            d.DealType,
            FormatDealTypeName(d.DealType),
            d.FundCode ?? string.Empty,
            d.Amount,
            d.Share,
            d.DealFee,
            d.FeeRate,
            d.NetNav,
            d.Remark ?? string.Empty);

    /// <summary>
    /// Unknown types render as the prefix followed by the number, so type 9 becomes "类型9".
    /// </summary>
    public static string FormatDealTypeName(int dealType) => dealType switch
    {
        LegacyAccountStatCalculator.DealSubscribe => "认购",
        LegacyAccountStatCalculator.DealPurchase => "申购",
        LegacyAccountStatCalculator.DealRedeem => "赎回",
        LegacyAccountStatCalculator.DealDividendCash => "现金分红",
        LegacyAccountStatCalculator.DealDividendReinvest => "分红再投",
        LegacyAccountStatCalculator.DealDeposit => "存款",
        LegacyAccountStatCalculator.DealWithdraw => "取款",
        _ => $"类型{dealType}"
    };
}
