/*
 * Turns an as-of batch into display rows for the history table. Fund and money boards reuse the
 * same NavBoardRow shape but fill its columns differently. Missing numbers and dates show as
 * "---", and the day change is computed from the current and previous values.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>
/// 按日整表：<see cref="FundBoardNavAsOfBatch"/> → <see cref="NavBoardRow"/>（复用基金/货币列结构，含同批次比较列）。
/// </summary>
public static class BoardHistoryAsOfRowMapper
{
    public static IReadOnlyList<NavBoardRow> ToNavBoardRows(FundBoardNavAsOfBatch batch, bool isMoney)
    {
        ArgumentNullException.ThrowIfNull(batch);

        // Capacity is sized to the whole batch even though blank-code items are dropped.
        var rows = new List<NavBoardRow>(batch.Items.Count);
        var index = 0;
        foreach (var item in batch.Items)
        {
            // Skipped items do not advance the index, so the row numbers stay consecutive from 1.
            if (string.IsNullOrWhiteSpace(item.FundCode))
            {
                continue;
            }

            index++;
            rows.Add(ToNavBoardRow(item, index, isMoney));
        }

        return rows;
    }

    public static NavBoardRow ToNavBoardRow(FundBoardNavAsOfItem item, int index, bool isMoney)
    {
        ArgumentNullException.ThrowIfNull(item);

        // TradeDate and PrevDate are shown trimmed as they are, without parsing.
        var date = string.IsNullOrWhiteSpace(item.TradeDate) ? "---" : item.TradeDate.Trim();
        var prevDate = string.IsNullOrWhiteSpace(item.PrevDate) ? "---" : item.PrevDate.Trim();
        // Non-money rows fall back to "---" here, while the comparison enricher uses an
        // unclassified label.
        var investType = string.IsNullOrWhiteSpace(item.InvestType)
            ? (isMoney ? FundDetailPeerFundsCopyPresenter.MoneyType : "---")
            : item.InvestType.Trim();

        // Money rows put F2 into both LatestNav and RiseText and F3 with a percent sign into
        // AccNav and RisePctText. Sortability follows F3 alone.
        if (isMoney)
        {
            return new NavBoardRow
            {
                NoText = index.ToString(CultureInfo.InvariantCulture),
                Code = item.FundCode.Trim(),
                Name = string.IsNullOrWhiteSpace(item.FundName) ? item.FundCode.Trim() : item.FundName.Trim(),
                InvestType = investType,
                InvestStyle = FundNavHistoryRemoteMapperCopyPresenter.CashManageStyle,
                LatestDate = date,
                LatestNav = FormatDec(item.F2, "0.0000"),
                AccNav = AppendPct(FormatDec(item.F3, "0.0000")),
                RiseText = FormatDec(item.F2, "0.0000"),
                RisePctText = AppendPct(FormatDec(item.F3, "0.0000")),
                IsDayCompareSortable = item.F3 is not null,
                CategoryRankText = "---",
                PrevDate = prevDate,
                PrevNav = FormatDec(item.PrevF2, "0.0000"),
                PrevAccNav = AppendPct(FormatDec(item.PrevF3, "0.0000"))
            };
        }

        // These stay null unless both the current and previous F2 exist and the previous one is
        // non-zero.
        double? riseVal = null;
        double? risePct = null;
        // For example, 1.05 against 1.00 gives a rise of 0.0500 and 5.00%.
        if (item.F2 is { } nav && item.PrevF2 is { } prevNav && Math.Abs(prevNav) > 1e-12)
        {
            riseVal = nav - prevNav;
            risePct = (nav - prevNav) * 100.0 / prevNav;
        }

        // Non-money rows copy the invest type into InvestStyle, while money rows use the fixed
        // cash-management style.
        return new NavBoardRow
        {
            NoText = index.ToString(CultureInfo.InvariantCulture),
            Code = item.FundCode.Trim(),
            Name = string.IsNullOrWhiteSpace(item.FundName) ? item.FundCode.Trim() : item.FundName.Trim(),
            InvestType = investType,
            InvestStyle = investType,
            LatestDate = date,
            LatestNav = FormatDec(item.F2, "0.0000"),
            AccNav = FormatDec(item.F3, "0.0000"),
            RiseText = FormatDec(riseVal, "0.0000"),
            RisePctText = risePct is { } p ? p.ToString("0.00", CultureInfo.InvariantCulture) + "%" : "---",
            IsDayCompareSortable = risePct is not null,
            CategoryRankText = "---",
            PrevDate = prevDate,
            PrevNav = FormatDec(item.PrevF2, "0.0000"),
            PrevAccNav = FormatDec(item.PrevF3, "0.0000")
        };
    }

    /// <summary>
    /// Null becomes "---", so AppendPct can recognise it and leave it without a percent sign.
    /// </summary>
    private static string FormatDec(double? value, string format)
        => value is { } v ? v.ToString(format, CultureInfo.InvariantCulture) : "---";

    /// <summary>
    /// Only the exact "---" placeholder is left as it is; every other string gets "%".
    /// </summary>
    private static string AppendPct(string raw)
        => string.Equals(raw, "---", StringComparison.Ordinal) ? "---" : raw + "%";
}
