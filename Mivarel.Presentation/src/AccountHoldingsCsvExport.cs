/*
 * Serializes holdings rows to CSV text in memory. BuildDocument writes a BOM, the shared header
 * and then one BuildDataLine per non-summary row. Each data line formats 19 fields in header order
 * with the invariant culture, and text cells go through Csv for quoting.
 */
using System.Globalization;
using System.Text;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 持仓 CSV 正文（与 WinForms <c>AccountPage.HoldingsCsvParity.cs</c> 同体序列化）。
/// 不碰磁盘；UI 层 <c>SaveFileDialog</c> / <c>WriteAllText</c> 由 Win / Android 各自实现。
/// </summary>
public static class AccountHoldingsCsvExport
{
    public static string HeaderLine { get; } = AccountHoldingsCsvCopyPresenter.HeaderLine;

    /// <summary>整表正文（含 UTF-8 BOM 前缀）；跳过汇总行。</summary>
    public static string BuildDocument(IReadOnlyList<AccountPositionItem> rows)
    {
        ArgumentNullException.ThrowIfNull(rows);
        var sb = new StringBuilder();
        // The BOM character sits at the very start of the text, before the header.
        sb.Append('\uFEFF');
        sb.AppendLine(HeaderLine);
        foreach (var p in rows)
        {
            if (p.IsSummaryRow)
            {
                continue;
            }

            sb.AppendLine(BuildDataLine(p));
        }

        return sb.ToString();
    }

    /// <summary>单行数据（19 列，与表头同序）。</summary>
    public static string BuildDataLine(AccountPositionItem p)
    {
        ArgumentNullException.ThrowIfNull(p);
        // A value of 10 or more characters is cut to its first 10 without trimming; shorter values
        // are trimmed instead.
        var latestDate = string.IsNullOrWhiteSpace(p.UpdatedAt)
            ? string.Empty
            : p.UpdatedAt.Length >= 10 ? p.UpdatedAt[..10] : p.UpdatedAt.Trim();
        // A missing or non-positive NAV gives an empty cell.
        var nav = p.UnitNav is { } navVal && navVal > 0m ? Fmt(navVal, "0.####") : string.Empty;
        // When present, the money-fund annualized rate takes the place of the NAV change.
        var navChg = FmtOpt(p.MoneyAnnualizedPct ?? p.NavChangePct, "0.000");
        var dg = FmtOpt(p.DayProfit, "0.##");
        var dr = FmtOpt(p.DayAssetReturnPct, "0.000");
        var dgr = FmtOpt(p.DayMarketReturnPct, "0.000");
        // The cumulative yield divides by TotalInvest first, then by Cost, and is left blank when
        // both are within CostEpsilon of zero. For example, profit 50 on an investment of 1000
        // gives "5.00".
        var sy = Math.Abs(p.TotalInvest) > AccountHoldingsGridMetricsPresenter.CostEpsilon
            ? Fmt(p.ProfitLoss * 100.0m / p.TotalInvest, "0.00")
            : Math.Abs(p.Cost) > AccountHoldingsGridMetricsPresenter.CostEpsilon
                ? Fmt(p.ProfitLoss * 100.0m / p.Cost, "0.00")
                : string.Empty;

        return string.Join(',',
            Csv(p.FundCode),
            Csv(p.FundName),
            Csv(latestDate),
            nav,
            navChg,
            Fmt(p.Quantity, "0.########"),
            Fmt(p.MarketValue, "0.##"),
            dg,
            dr,
            dgr,
            Fmt(p.ProfitLoss, "0.##"),
            sy,
            FmtAmt(p.Cost),
            FmtAmt(p.TotalInvest),
            FmtAmt(p.TotalRedeem),
            FmtAmt(p.TotalDividend),
            FmtAmt(p.ConvertOut),
            FmtAmt(p.ConvertIn),
            Csv(p.InvestType));
    }

    /// <summary>CSV 单元：含逗号/引号/换行时加引号并转义双引号。</summary>
    public static string Csv(string? value)
    {
        // The value is trimmed before the check, and null becomes empty.
        var s = value?.Trim() ?? string.Empty;
        if (s.Contains('"') || s.Contains(',') || s.Contains('\n') || s.Contains('\r'))
        {
            // A value containing a quote, comma or line break is wrapped in quotes, with inner
            // quotes doubled. For example, a"b becomes "a""b".
            return $"\"{s.Replace("\"", "\"\"", StringComparison.Ordinal)}\"";
        }

        return s;
    }

    private static string Fmt(decimal value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

    private static string FmtOpt(decimal? value, string format) => value is { } v ? Fmt(v, format) : string.Empty;

    /// <summary>
    /// Amounts whose absolute value is below 0.00001 render as an empty cell rather than 0.
    /// </summary>
    private static string FmtAmt(decimal value) => Math.Abs(value) < 0.00001m ? string.Empty : Fmt(value, "0.##");
}
