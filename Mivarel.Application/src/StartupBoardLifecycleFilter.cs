/*
 * Decides which fund snapshot items are hidden from startup boards and which trade dates are too
 * old to list. Each ShouldHide variant ORs three checks on one item: a positive end date, a
 * delisting marker of "1", and "REIT" in the invest type or style. CollectHiddenFundCodes runs
 * that check over a sequence and gathers the codes to hide. The date helpers turn a calendar date
 * into a yyyymmdd integer, so it compares directly with stored trade dates.
 */
using System;
using System.Collections.Generic;
using FundReportSnapshot2Item = Mivarel.Domain.NavStore.FundReportSnapshot2Item;

namespace Mivarel.Application;

public static class StartupBoardLifecycleFilter
{
    public const int QsSmStaleNavMaxAgeMonths = 18;

    /// <summary>产品清单/最新净值表：过期 + 退市 + REIT。</summary>
    public static bool ShouldHideForLatestNav(FundReportSnapshot2Item item)
    {
        ArgumentNullException.ThrowIfNull(item);
        return IsExpiredEndDate(item.EndDate) || IsDelisted(item.Delno) || IsReits(item.InvestType, item.FundStyle);
    }

    /// <summary>货币基金 ROE 表：过期 + 退市 + REIT。</summary>
    public static bool ShouldHideForMoneyNav(FundReportSnapshot2Item item)
    {
        ArgumentNullException.ThrowIfNull(item);
        return IsExpiredEndDate(item.EndDate) || IsDelisted(item.Delno) || IsReits(item.InvestType, item.FundStyle);
    }

    public static bool ShouldHide(FundReportSnapshot2Item item, bool applyDelno)
    {
        return applyDelno ? ShouldHideForMoneyNav(item) : ShouldHideForLatestNav(item);
    }

    /// <summary>兼容调用点：等同 <see cref="ShouldHideForMoneyNav"/>。</summary>
    public static bool ShouldHide(FundReportSnapshot2Item item) => ShouldHideForMoneyNav(item);

    /// <summary>
    /// 量化交易工具：最新一天净值过旧（默认 18 个月）不入列表。<paramref name="tradeDateYyyymmdd"/> 为空或为 0 视为过旧。
    /// </summary>
    public static bool IsStaleNavOlderThanMonths(
        int tradeDateYyyymmdd,
        int months,
        DateOnly? asOf = null)
    {
        // A non-positive window disables the check, so nothing counts as stale, not even a missing
        // date.
        if (months <= 0)
        {
            return false;
        }

        if (tradeDateYyyymmdd <= 0)
        {
            return true;
        }

        var today = asOf ?? DateOnly.FromDateTime(DateTime.Today);
        // AddMonths keeps the day of month and clamps it to the target month's length. A trade
        // date equal to the threshold is not stale, and one a day earlier is.
        var threshold = today.AddMonths(-months);
        var threshInt = ToYyyymmdd(threshold);
        return tradeDateYyyymmdd < threshInt;
    }

    public static int MinTradeDateYyyymmddForQsSm(DateOnly? asOf = null)
    {
        var today = asOf ?? DateOnly.FromDateTime(DateTime.Today);
        // Gives the earliest trade date still inside the 18-month window. Dates below it are the
        // ones IsStaleNavOlderThanMonths calls stale for the same day and window.
        return ToYyyymmdd(today.AddMonths(-QsSmStaleNavMaxAgeMonths));
    }

    /// <summary>
    /// Integer order matches date order because month and day stay below the year's 10000 multiple;
    /// for example, month 3 and day 7 contribute 307.
    /// </summary>
    private static int ToYyyymmdd(DateOnly date) =>
        date.Year * 10000 + date.Month * 100 + date.Day;

    /// <summary>
    /// Any positive end date counts as expired, whatever its value. Null, zero and negative values
    /// do not.
    /// </summary>
    public static bool IsExpiredEndDate(int? endDate) => endDate is > 0;

    public static bool IsDelisted(string? delno)
    {
        if (string.IsNullOrWhiteSpace(delno))
        {
            return false;
        }

        // Only a value that is exactly "1" after trimming marks an item as delisted, so "01" or
        // "Y" do not.
        return string.Equals(delno.Trim(), "1", StringComparison.Ordinal);
    }

    public static bool IsReits(string? investType, string? investStyle)
    {
        return IsReitsToken(investType) || IsReitsToken(investStyle);
    }

    private static bool IsReitsToken(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // A case-insensitive substring match, so "reits" and "C-REIT" both count.
        return value.Contains("REIT", StringComparison.OrdinalIgnoreCase);
    }

    public static HashSet<string> CollectHiddenFundCodes(
        IEnumerable<FundReportSnapshot2Item> items,
        bool applyDelno)
    {
        ArgumentNullException.ThrowIfNull(items);
        // Case-insensitive set, so codes that differ only in letter case, or repeat across items,
        // collapse to one entry.
        var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            // Blank codes are skipped before the hide check, so they never enter the set.
            if (string.IsNullOrWhiteSpace(item.FundCode))
            {
                continue;
            }

            if (ShouldHide(item, applyDelno))
            {
                // Trimmed so that surrounding whitespace does not create distinct entries.
                codes.Add(item.FundCode.Trim());
            }
        }

        return codes;
    }

    public static HashSet<string> CollectLatestHiddenFundCodes(IEnumerable<FundReportSnapshot2Item> items) =>
        CollectHiddenFundCodes(items, applyDelno: false);

    public static HashSet<string> CollectMoneyHiddenFundCodes(IEnumerable<FundReportSnapshot2Item> items) =>
        CollectHiddenFundCodes(items, applyDelno: true);

    /// <summary>兼容旧调用点：等同 <see cref="CollectMoneyHiddenFundCodes"/>。</summary>
    public static HashSet<string> CollectHiddenFundCodes(IEnumerable<FundReportSnapshot2Item> items) =>
        CollectMoneyHiddenFundCodes(items);
}
