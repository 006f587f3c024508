/*
 * Turns a fund's history points into numbered rows for the NAV board table, choosing between a NAV
 * layout and a money-fund layout. Both layouts sort the points by trade date, drop dates before
 * 19900101 and number only the kept rows. Values are formatted to four decimals in invariant
 * culture, and unusable numbers become "---".
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>把历史净值点转为净值表行。</summary>
public static class FundNavHistoryRemoteMapper
{
    public static IReadOnlyList<NavBoardRow> ToBoardRows(
        string fundCode,
        string? fundName,
        IReadOnlyList<FundNavHistoryPoint> points,
        string? kind = "nav")
    {
        // The kind is compared case-insensitively. Null or any value other than "money" takes the
        // NAV layout.
        if (string.Equals(kind, "money", StringComparison.OrdinalIgnoreCase))
        {
            return ToMoneyBoardRows(fundCode, fundName, points);
        }

        return ToNavBoardRows(fundCode, fundName, points);
    }

    public static IReadOnlyList<NavBoardRow> ToNavBoardRows(string fundCode, string? fundName, IReadOnlyList<FundNavHistoryPoint> points)
    {
        // Empty input returns a shared empty array instead of a new list. The name falls back to
        // the trimmed code when fundName is blank.
        if (points.Count == 0)
        {
            return Array.Empty<NavBoardRow>();
        }

        var code = fundCode.Trim();
        var name = string.IsNullOrWhiteSpace(fundName) ? code : fundName.Trim();
        var rows = new List<NavBoardRow>(points.Count);
        var seq = 1;
        // Ascending date order fixes the sequence numbers. Because seq only advances for kept
        // rows, numbering stays 1, 2, 3… with no gaps after skipped points.
        foreach (var item in points.OrderBy(static item => item.TradeDateYmd))
        {
            // Dates before 19900101, including a zero date, are skipped.
            if (item.TradeDateYmd < 19900101)
            {
                continue;
            }

            // The accumulated column prefers AdjNav over AccNav. The rise column shows that same
            // value wrapped by FormatAdjRise, and the percent and rank columns stay "---".
            rows.Add(new NavBoardRow
            {
                NoText = seq.ToString(CultureInfo.InvariantCulture),
                Code = code,
                Name = name,
                InvestType = FundNavHistoryRemoteMapperCopyPresenter.HistoryNavType,
                InvestStyle = FundNavHistoryRemoteMapperCopyPresenter.RemoteFillStyle,
                LatestDate = FundDetailTrendHistoryPaging.ToIsoDate(item.TradeDateYmd),
                LatestNav = FormatNav(item.UnitNav),
                AccNav = FormatNav(item.AdjNav ?? item.AccNav),
                RiseText = FundNavHistoryRemoteMapperCopyPresenter.FormatAdjRise(FormatNav(item.AdjNav ?? item.AccNav)),
                RisePctText = "---",
                CategoryRankText = "---"
            });
            seq++;
        }

        return rows;
    }

    public static IReadOnlyList<NavBoardRow> ToMoneyBoardRows(string fundCode, string? fundName, IReadOnlyList<FundNavHistoryPoint> points)
    {
        if (points.Count == 0)
        {
            return Array.Empty<NavBoardRow>();
        }

        var code = fundCode.Trim();
        var name = string.IsNullOrWhiteSpace(fundName) ? code : fundName.Trim();
        var rows = new List<NavBoardRow>(points.Count);
        var seq = 1;
        foreach (var item in points.OrderBy(static item => item.TradeDateYmd))
        {
            if (item.TradeDateYmd < 19900101)
            {
                continue;
            }

            // The money layout reuses the NAV columns. LatestNav and RiseText both hold the Mwfsy
            // value, while AccNav and RisePctText both hold Qrnhsyl as a percent.
            var wan = FormatNav(item.Mwfsy);
            var yield = FormatPercent(item.Qrnhsyl);
            rows.Add(new NavBoardRow
            {
                NoText = seq.ToString(CultureInfo.InvariantCulture),
                Code = code,
                Name = name,
                InvestType = FundDetailPeerFundsCopyPresenter.MoneyType,
                InvestStyle = FundNavHistoryRemoteMapperCopyPresenter.CashManageStyle,
                LatestDate = FundDetailTrendHistoryPaging.ToIsoDate(item.TradeDateYmd),
                LatestNav = wan,
                AccNav = yield,
                RiseText = wan,
                RisePctText = yield,
                CategoryRankText = "---"
            });
            seq++;
        }

        return rows;
    }

    /// <summary>
    /// Null, zero, negative, NaN or infinite values give "---". For example, 1.5 gives "1.5000".
    /// </summary>
    private static string FormatNav(double? value)
    {
        if (value is null or <= 0 || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
        {
            return "---";
        }

        return value.Value.ToString("0.0000", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Unlike FormatNav, zero and negative values are kept. For example, -0.5 gives "-0.5000%", and
    /// only null, NaN or infinite give "---".
    /// </summary>
    private static string FormatPercent(double? value)
    {
        if (value is null || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
        {
            return "---";
        }

        return value.Value.ToString("0.0000", CultureInfo.InvariantCulture) + "%";
    }
}
