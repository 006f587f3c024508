/*
 * Counts the days a fund has been held: the days from the earliest qualifying buy of that fund
 * code in an account's deals up to a given valuation date. int.MaxValue is the result whenever no
 * usable buy date exists. This includes a null account, a blank code, no matching buy, or a date
 * that cannot form a DateTime.
 */
using Mivarel.Application.Accounts;
using Mivarel.Presentation.Accounts.Deals;

namespace Mivarel.Presentation;

/// <summary>
/// 计算持仓份额的「持有天」数（最早买入/快速申赎至估值日）。
/// </summary>
public static class AccountHoldingDaysPresenter
{
    public static int Resolve(
        LegacyAccountFileAccount? account,
        string? fundCode,
        DateTime asOfDate,
        int? excludeDealId)
    {
        if (account == null || string.IsNullOrWhiteSpace(fundCode))
        {
            return int.MaxValue;
        }

        var earliestBuy = int.MaxValue;
        foreach (var adj in account.Deals)
        {
            // A positive excludeDealId leaves that deal out, so the count can ignore one
            // particular deal. A null or non-positive id excludes nothing.
            if (excludeDealId is > 0 && adj.DealId == excludeDealId.Value)
            {
                continue;
            }

            // The code comparison trims the requested code and ignores case; the stored FundCode
            // is compared as it is.
            if (!string.Equals(adj.FundCode, fundCode.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Only Subscribe, Purchase and ConvertIn deals count, and TradeDate is a yyyyMMdd
            // integer. Zero and negative dates are ignored.
            if (adj.DealType is DealTypeCodes.Subscribe or DealTypeCodes.Purchase or DealTypeCodes.ConvertIn
                && adj.TradeDate > 0 && adj.TradeDate < earliestBuy)
            {
                earliestBuy = adj.TradeDate;
            }
        }

        // This also catches the int.MaxValue left in place when no buy matched.
        if (earliestBuy < 19000101)
        {
            return int.MaxValue;
        }

        try
        {
            // The yyyyMMdd value is split arithmetically. For example, 20240315 gives y=2024, m=3,
            // d=15.
            var y = earliestBuy / 10000;
            var m = earliestBuy / 100 % 100;
            var d = earliestBuy % 100;
            // An impossible month or day makes the DateTime constructor throw, and the catch below
            // turns that into int.MaxValue.
            var buyDate = new DateTime(y, m, d);
            return DealCalcResultPanelLayoutPresenter.MaxZero((asOfDate.Date - buyDate.Date).Days);
        }
        catch
        {
            return int.MaxValue;
        }
    }
}
