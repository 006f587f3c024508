/*
 * Formats and builds fund deal calculations for a calculator screen: one-off purchase and redeem
 * figures, summary text, and lists of deal records for a what-if simulation. The Calc methods wrap
 * DealFeeCalculator, and the Build methods check input, call them, and return either a record list
 * or an error message, never both. SimulateTimerBuy runs a periodic-buy plan from generated debit
 * dates through dividend records and an optional final redemption into DealWhatIfCalculator. A
 * separate money-fund path instead grows shares by compounded daily factors. Dates travel as
 * yyyymmdd integers, and 19000101 is the lowest value treated as a real date throughout.
 */
using System.Globalization;
using System.Text;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>
/// 认申赎计算器 Presenter：格式化摘要（对齐 dotnet5.0 <c>DealCalcDialog</c> / <c>WhatIfReportDialog</c>）。
/// </summary>
public static class DealCalcPresenter
{
    /// <summary>
    /// Returns the share count and fee for one purchase, with the NAV carried along so the summary
    /// formatter can reject a missing NAV.
    /// </summary>
    public static DealPurchaseCalcResult CalcPurchase(
        double amount,
        double feeRate,
        double netNav,
        DealChargeTiming chargeTiming,
        DealFeeRateMode feeRateMode)
    {
        double share = DealFeeCalculator.CalcPurchaseShare(amount, feeRate, netNav, chargeTiming, feeRateMode);
        // The share is computed first because the fee calculation takes it as an input; swapping
        // these two calls would leave the fee without its share argument.
        double fee = DealFeeCalculator.CalcPurchaseDealFee(amount, feeRate, netNav, share, chargeTiming, feeRateMode);
        return new DealPurchaseCalcResult(share, fee, netNav);
    }

    /// <summary>
    /// Wraps DealFeeCalculator's redeem calculation and keeps the NAV in the result so
    /// FormatRedeemSummary can check it.
    /// </summary>
    public static DealRedeemCalcResult CalcRedeem(double redeemShare, double netNav, double feeRatePercent)
    {
        var (amount, fee) = DealFeeCalculator.CalcRedeemAmountAndFee(redeemShare, netNav, feeRatePercent);
        return new DealRedeemCalcResult(amount, fee, netNav);
    }

    /// <summary>
    /// With a NAV of zero or less, a prompt is returned instead of numbers. The share shows up to
    /// four decimals, so 1234.56789 prints as 1234.5679.
    /// </summary>
    public static string FormatPurchaseSummary(DealPurchaseCalcResult result, DealChargeTiming chargeTiming = DealChargeTiming.FrontEnd)
    {
        if (result.NetNav <= 0)
        {
            return "请填写有效单位净值后再计算。";
        }

        // For back-end charging the text always says 0 at purchase time and ignores DealFee.
        if (chargeTiming == DealChargeTiming.BackEnd)
        {
            return $"份额 {result.Share:0.####} 份；申购时费用 0 元（后端收费，费用在赎回时收取）。";
        }

        // These interpolated formats use the current culture, unlike FormatDec below, which is
        // fixed to the invariant culture.
        return $"份额 {result.Share:0.####} 份；费用 {result.DealFee:0.##} 元。";
    }

    /// <summary>
    /// Mirrors FormatPurchaseSummary: a non-positive NAV gives a prompt, otherwise amount and fee
    /// print with up to two decimals.
    /// </summary>
    public static string FormatRedeemSummary(DealRedeemCalcResult result)
    {
        if (result.NetNav <= 0)
        {
            return "请填写有效单位净值后再计算。";
        }

        return $"到手金额 {result.Amount:0.##} 元；费用 {result.DealFee:0.##} 元。";
    }

    /// <summary>
    /// Builds one purchase record and, if asked, a matching redeem that sells every share just
    /// bought. Each failed check returns an empty list with a message, so callers test Error before
    /// using Deals.
    /// </summary>
    public static (IReadOnlyList<LegacyAccountDealRecord> Deals, string? Error) BuildPurchaseWhatIfDeals(
        string? fundCode,
        bool isSubscribe,
        int purchaseDateYyyymmdd,
        double amount,
        double feeRate,
        double netNav,
        DealChargeTiming chargeTiming,
        DealFeeRateMode feeRateMode,
        DealDividendMode dividendMode,
        bool includeRedeem,
        int redeemDateYyyymmdd,
        double redeemFeeRatePercent,
        double redeemNetNav = 0)
    {
        // Null and whitespace-only codes both become empty and are rejected below.
        var code = (fundCode ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请选择基金!");
        }

        // The date is checked only against the lower bound here, not for a valid month or day.
        if (purchaseDateYyyymmdd < 19000101 || amount <= 0 || netNav <= 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请提供完整的申认购信息！");
        }

        var purchase = CalcPurchase(amount, feeRate, netNav, chargeTiming, feeRateMode);
        // A share of zero or less from the fee calculator is treated as bad input rather than
        // passed on as an empty deal.
        if (purchase.Share <= 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "无法计算份额，请检查金额/费率/净值。");
        }

        // The first positional value is 1 when isSubscribe is set, otherwise 2. The second follows
        // the record's place in the list. Data4 to Data6 keep the charge timing, fee mode and
        // dividend mode as integers.
        var deals = new List<LegacyAccountDealRecord>
        {
            new(
                isSubscribe ? 1 : 2,
                1,
                code,
                purchaseDateYyyymmdd,
                ToDecimal(amount),
                ToDecimal(purchase.Share),
                ToDecimal(purchase.DealFee),
                ToDecimal(feeRate),
                NetNav: ToDecimal(netNav),
                RelatedDealId: 0,
                Data4: (int)chargeTiming,
                Data5: (int)feeRateMode,
                Data6: (int)dividendMode,
                Remark: "认购/申购计算器添加")
        };

        if (includeRedeem)
        {
            // A redeem on the purchase day itself passes, since only an earlier date is rejected.
            if (redeemDateYyyymmdd < purchaseDateYyyymmdd)
            {
                return (Array.Empty<LegacyAccountDealRecord>(), "赎回日期应大于认购/申购日期，请输入正确的赎回日期!");
            }

            if (redeemDateYyyymmdd < 19000101)
            {
                return (Array.Empty<LegacyAccountDealRecord>(), "请输入正确的赎回日期!");
            }

            // When no redeem NAV is given (zero or less), the purchase NAV is reused, so the
            // redeem values the shares at cost price.
            var redeemNav = redeemNetNav > 0 ? redeemNetNav : netNav;
            if (redeemNav <= 0)
            {
                return (Array.Empty<LegacyAccountDealRecord>(), "请重新确认赎回日期，该天无净值");
            }

            // The redeem always sells purchase.Share in full; no partial redeem is built here.
            var redeem = CalcRedeem(purchase.Share, redeemNav, redeemFeeRatePercent);
            // The redeem record uses type 3 and position 2 and leaves Data4 to Data6 at zero.
            deals.Add(new LegacyAccountDealRecord(
                3,
                2,
                code,
                redeemDateYyyymmdd,
                ToDecimal(redeem.Amount),
                ToDecimal(purchase.Share),
                ToDecimal(redeem.DealFee),
                ToDecimal(redeemFeeRatePercent),
                NetNav: ToDecimal(redeemNav),
                RelatedDealId: 0,
                Data4: 0,
                Data5: 0,
                Data6: 0,
                Remark: "认购/申购计算器添加"));
        }

        return (deals, null);
    }

    /// <summary>
    /// Builds a two-record scenario for a lone redeem: a purchase of the same shares one calendar
    /// day earlier, so the simulation has a holding to sell, followed by the redeem itself.
    /// </summary>
    public static (IReadOnlyList<LegacyAccountDealRecord> Deals, string? Error) BuildRedeemWhatIfDeals(
        string? fundCode,
        int redeemDateYyyymmdd,
        double redeemShare,
        double netNav,
        double feeRatePercent,
        double? manualAmount,
        bool useCost,
        double costAmount)
    {
        var code = (fundCode ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请选择基金!");
        }

        if (redeemDateYyyymmdd < 19000101 || redeemShare <= 0 || netNav <= 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请提供完整的赎回信息！");
        }

        // Amount and fee start from the calculator and are replaced below when the caller typed
        // the amount received.
        var redeemResult = CalcRedeem(redeemShare, netNav, feeRatePercent);
        double amount = redeemResult.Amount;
        double fee = redeemResult.DealFee;

        if (manualAmount.HasValue)
        {
            amount = manualAmount.Value;
            // With a manual amount, the fee is whatever the share value leaves over. For example,
            // 1000 shares at 1.2 are worth 1200; a manual 1194 gives a fee of 6, which
            // DealFeeCalculator then checks against the share value.
            fee = redeemShare * netNav - amount;
            var shareValue = redeemShare * netNav;
            if (!DealFeeCalculator.IsRedeemManualAmountFeeReasonable(shareValue, fee))
            {
                return (Array.Empty<LegacyAccountDealRecord>(), "请仔细核对你的赎回金额!");
            }
        }

        // If the redeem date cannot be parsed, AddCalendarDays returns it unchanged and both
        // records share one date.
        var tempPurchaseYyyymmdd = AddCalendarDays(redeemDateYyyymmdd, -1);
        // Without useCost the balancing purchase costs 0, so the whole redeem amount shows as
        // profit.
        decimal costValue = useCost ? ToDecimal(costAmount) : 0;
        if (useCost && costAmount < 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请输入正确的持仓成本");
        }

        // The balancing record's NAV is cost divided by shares when a cost exists: cost 1000 over
        // 800 shares gives 1.25. With no cost, the redeem NAV is used instead.
        var deals = new List<LegacyAccountDealRecord>
        {
            new(
                2,
                1,
                code,
                tempPurchaseYyyymmdd,
                costValue,
                ToDecimal(redeemShare),
                0,
                0,
                NetNav: costValue > 0 && redeemShare > 0
                    ? costValue / ToDecimal(redeemShare)
                    : ToDecimal(netNav),
                RelatedDealId: 0,
                Data4: 0,
                Data5: 0,
                Data6: 0,
                Remark: "赎回计算器添加--平帐用"),
            new(
                3,
                2,
                code,
                redeemDateYyyymmdd,
                ToDecimal(amount),
                ToDecimal(redeemShare),
                ToDecimal(fee),
                ToDecimal(feeRatePercent),
                NetNav: ToDecimal(netNav),
                RelatedDealId: 0,
                Data4: 0,
                Data5: 0,
                Data6: 0,
                Remark: "赎回计算器添加"),
        };

        return (deals, null);
    }

    /// <summary>
    /// Passes everything straight to DealWhatIfCalculator.Simulate. resolveUnitNavAsOf is optional
    /// and is forwarded unchanged.
    /// </summary>
    public static DealWhatIfResult RunWhatIf(
        IReadOnlyList<LegacyAccountDealRecord> deals,
        string fundCode,
        string fundName,
        decimal latestUnitNav,
        int latestNavDateYyyymmdd,
        Func<int, IReadOnlyDictionary<string, decimal>>? resolveUnitNavAsOf = null)
    {
        return DealWhatIfCalculator.Simulate(deals, fundCode, fundName, latestUnitNav, latestNavDateYyyymmdd, resolveUnitNavAsOf);
    }

    /// <summary>
    /// Builds four lines: the as-of date, then NAV, shares and market value, then cost figures,
    /// then profit, rate, cash dividends and redeemed total.
    /// </summary>
    public static string FormatWhatIfProfit(DealWhatIfProfitRow row)
    {
        var sb = new StringBuilder();
        sb.Append("截止至 ").Append(FormatYmd(row.AsOfDateYyyymmdd));
        sb.AppendLine();
        sb.Append("净值 ").Append(FormatDec(row.UnitNav, 4));
        sb.Append("｜持有份额 ").Append(FormatDec(row.HoldShare, 2));
        sb.Append("｜市值 ").Append(FormatDec(row.HoldMarketValue, 2));
        sb.AppendLine();
        sb.Append("成本 ").Append(FormatDec(row.Cost, 2));
        sb.Append("｜累计投入 ").Append(FormatDec(row.TotalInvest, 2));
        sb.Append("｜成本净值 ").Append(FormatDec(row.CostNav, 4));
        sb.AppendLine();
        sb.Append("收益 ").Append(FormatDec(row.Profit, 2));
        // A null profit rate prints as "---" rather than 0%.
        sb.Append("｜收益率 ").Append(row.ProfitRatePercent is { } rate ? $"{rate:0.##}%" : "---");
        sb.Append("｜现金分红 ").Append(FormatDec(row.CashDividend, 2));
        sb.Append("｜累计赎回 ").Append(FormatDec(row.TotalRedeem, 2));
        return sb.ToString();
    }

    /// <summary>收益摘要两列表（标签 | 数值），供客户端表格控件展示。</summary>
    public static IReadOnlyList<(string Label, string Value)> BuildWhatIfProfitSummaryRows(DealWhatIfProfitRow row) =>
        new[]
        {
            ("截止至", FormatYmd(row.AsOfDateYyyymmdd)),
            ("单位净值", FormatDec(row.UnitNav, 4)),
            ("持有份额", FormatDec(row.HoldShare, 2)),
            ("市值", FormatDec(row.HoldMarketValue, 2)),
            ("成本", FormatDec(row.Cost, 2)),
            ("累计投入", FormatDec(row.TotalInvest, 2)),
            ("成本净值", FormatDec(row.CostNav, 4)),
            ("收益", FormatDec(row.Profit, 2)),
            ("收益率", row.ProfitRatePercent is { } rate ? $"{rate:0.##}%" : "---"),
            ("现金分红", FormatDec(row.CashDividend, 2)),
            ("累计赎回", FormatDec(row.TotalRedeem, 2)),
        };

    /// <summary>
    /// Writes one line per deal, with the remark in full-width parentheses only when it is not
    /// blank. The trailing newline is trimmed off.
    /// </summary>
    public static string FormatWhatIfDeals(IReadOnlyList<DealWhatIfDealRow> deals)
    {
        if (deals.Count == 0)
        {
            return "（无交易明细）";
        }

        var sb = new StringBuilder();
        foreach (var d in deals)
        {
            sb.Append(FormatYmd(d.TradeDateYyyymmdd));
            sb.Append(' ').Append(d.DealTypeName);
            sb.Append(' ').Append(d.FundCode);
            sb.Append(" 金额").Append(FormatDec(d.Amount, 2));
            sb.Append(" 份额").Append(FormatDec(d.Share, 2));
            sb.Append(" 费用").Append(FormatDec(d.DealFee, 2));
            if (!string.IsNullOrWhiteSpace(d.Remark))
            {
                sb.Append("（").Append(d.Remark).Append('）');
            }

            sb.AppendLine();
        }

        return sb.ToString().TrimEnd();
    }

    /// <summary>列宽（与客户端 monospace 等宽表格对齐）。</summary>
    private const int DateColWidth = 10;
    /// <summary>
    /// All widths count display units as measured by DisplayWidth, so a CJK character uses two of
    /// them. Columns are joined by two spaces and have no separator before the first.
    /// </summary>
    private const int TypeColWidth = 8;
    private const int AmountColWidth = 10;
    private const int ShareColWidth = 12;
    private const int FeeColWidth = 8;

    /// <summary>生成表格表头字符串（不含数据行）。</summary>
    public static string FormatWhatIfDealsTableHeader()
    {
        var sb = new StringBuilder();
        sb.Append(PadDisplayWidth("日期", DateColWidth)).Append("  ");
        sb.Append(PadDisplayWidth("类型", TypeColWidth)).Append("  ");
        // This label measures 8 units (two CJK characters at 2, two brackets at 1, one CJK
        // character at 2), so it gets two padding spaces to reach 10.
        sb.Append(PadDisplayWidth("金额(元)", AmountColWidth)).Append("  ");
        sb.Append(PadDisplayWidth("份额", ShareColWidth)).Append("  ");
        sb.Append(PadDisplayWidth("费用(元)", FeeColWidth));
        return sb.ToString();
    }

    /// <summary>生成数据行字符串（不含表头）。</summary>
    public static string FormatWhatIfDealsTableBody(IReadOnlyList<DealWhatIfDealRow> deals)
    {
        // The body uses the same widths and two-space gaps as the header, so the two line up only
        // when both come from these methods.
        if (deals.Count == 0)
        {
            return "（无交易明细）";
        }

        var sb = new StringBuilder();
        foreach (var d in deals)
        {
            sb.Append(PadDisplayWidth(FormatYmd(d.TradeDateYyyymmdd), DateColWidth)).Append("  ");
            sb.Append(PadDisplayWidth(d.DealTypeName, TypeColWidth)).Append("  ");
            sb.Append(PadDisplayWidth(FormatDec(d.Amount, 2), AmountColWidth)).Append("  ");
            sb.Append(PadDisplayWidth(FormatDec(d.Share, 2), ShareColWidth)).Append("  ");
            sb.Append(PadDisplayWidth(FormatDec(d.DealFee, 2), FeeColWidth));
            sb.AppendLine();
        }

        return sb.ToString().TrimEnd();
    }

    /// <summary>整表格字符串（表头 + 数据行）。</summary>
    public static string FormatWhatIfDealsTable(IReadOnlyList<DealWhatIfDealRow> deals)
    {
        // On an empty list only the placeholder is returned, with no header.
        if (deals.Count == 0)
        {
            return "（无交易明细）";
        }

        return FormatWhatIfDealsTableHeader() + Environment.NewLine + FormatWhatIfDealsTableBody(deals);
    }

    /// <summary>按 Unicode 显示宽度估算（半角 1，其余 2），用于中英混排对齐。</summary>
    public static int DisplayWidth(string text)
    {
        var w = 0;
        foreach (var ch in text)
        {
            // Counts UTF-16 units, so a character outside the Basic Multilingual Plane counts as
            // 4. Any character above 255 counts as wide, not just CJK.
            w += ch > 255 ? 2 : 1;
        }

        return w;
    }

    /// <summary>按显示宽度右补空格或右对齐，用于等宽表格对齐。</summary>
    public static string PadDisplayWidth(string text, int width, bool rightAlign = false)
    {
        var w = DisplayWidth(text);
        // Text at or beyond the width comes back unpadded, so an over-long value pushes the later
        // columns on that line to the right.
        if (w >= width)
        {
            return text;
        }

        var pad = new string(' ', width - w);
        return rightAlign ? pad + text : text + pad;
    }

    /// <summary>
    /// Packs the date as year*10000 + month*100 + day: 5 January 2024 becomes 20240105.
    /// </summary>
    public static int ToYyyymmdd(DateTimeOffset date) => date.Year * 10000 + date.Month * 100 + date.Day;

    public static DateTimeOffset? FromYyyymmdd(int yyyymmdd)
    {
        if (yyyymmdd < 19000101)
        {
            return null;
        }

        // Splits the yyyymmdd integer by division and remainder: 20240229 gives year 2024, month
        // 2, day 29.
        int year = yyyymmdd / 10000;
        int month = yyyymmdd / 100 % 100;
        int day = yyyymmdd % 100;
        try
        {
            // An impossible date such as 20230230 makes the DateTime constructor throw, and the
            // catch turns that into null.
            return new DateTimeOffset(new DateTime(year, month, day));
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Works in real calendar days, so 20240301 minus one day gives 20240229. An unparseable input
    /// comes back unchanged.
    /// </summary>
    public static int AddCalendarDays(int yyyymmdd, int days)
    {
        var d = FromYyyymmdd(yyyymmdd);
        return d is null ? yyyymmdd : ToYyyymmdd(d.Value.AddDays(days));
    }

    /// <summary>
    /// Inserts dashes without checking the month or day, so 20240105 prints as 2024-01-05. Any
    /// value below the threshold prints as "---".
    /// </summary>
    public static string FormatYmd(int yyyymmdd) =>
        yyyymmdd < 19000101 ? "---" : $"{yyyymmdd / 10000:0000}-{yyyymmdd / 100 % 100:00}-{yyyymmdd % 100:00}";

    /// <summary>
    /// Builds a pattern such as "0.##" so trailing zeros are dropped: 12.50 with two digits prints
    /// as 12.5. The invariant culture keeps the decimal point a dot.
    /// </summary>
    private static string FormatDec(decimal? value, int digits) =>
        value is null ? "---" : value.Value.ToString("0." + new string('#', digits), CultureInfo.InvariantCulture);

    private static string FormatDec(decimal value, int digits) => FormatDec((decimal?)value, digits);

    /// <summary>
    /// NaN and infinity become 0. A finite double outside decimal's range still makes
    /// Convert.ToDecimal throw an OverflowException.
    /// </summary>
    private static decimal ToDecimal(double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
        {
            return 0;
        }

        return Convert.ToDecimal(value);
    }

    /// <summary>按定投计划生成扣款日列表。</summary>
    public static IReadOnlyList<int> GenerateTimerBuyDates(
        int beginYmd,
        int endYmd,
        TimerBuyPeriodType periodType,
        int periodCount,
        int periodDay)
    {
        // Dates are collected only while they stay strictly below endYmd, so the end date itself
        // is never a debit date.
        var dates = new List<int>();
        if (periodCount < 1 || beginYmd >= endYmd)
        {
            return dates;
        }

        // A null first date means the begin date cannot be parsed or the first aligned date
        // already reaches the end, and the result is empty.
        var cur = GetFirstTimerBuyDate(beginYmd, endYmd, periodType, periodDay);
        if (cur is null)
        {
            return dates;
        }

        var curDate = cur.Value;
        while (ToYyyymmdd(curDate) < endYmd)
        {
            dates.Add(ToYyyymmdd(curDate));
            // Each step starts from the date just added, not from the begin date.
            var next = GetNextTimerBuyDate(curDate, endYmd, periodType, periodCount);
            if (next is null)
            {
                break;
            }

            if (periodType == TimerBuyPeriodType.Month)
            {
                // The planned day is applied again, so a month-end cap does not carry into later months.
                var n = next.Value;
                // The planned day is clamped to 1..31 and then to the month's length. With day 31
                // from 20240115, the dates run 20240131, 20240229, 20240331: the February clamp
                // does not stick.
                var targetDay = periodDay < 1 ? 1 : periodDay > 31 ? 31 : periodDay;
                var maxDay = DateTime.DaysInMonth(n.Year, n.Month);
                next = new DateTimeOffset(new DateTime(n.Year, n.Month, targetDay < maxDay ? targetDay : maxDay));
            }

            curDate = next.Value;
        }

        return dates;
    }

    /// <summary>
    /// Aligns the begin date to the plan. For months, a begin day after the planned day moves to
    /// the next month, so a 20240320 start with day 15 gives 20240415.
    /// </summary>
    private static DateTimeOffset? GetFirstTimerBuyDate(int beginYmd, int endYmd, TimerBuyPeriodType periodType, int periodDay)
    {
        var startDate = FromYyyymmdd(beginYmd);
        if (startDate is not { } cur0)
        {
            return null;
        }

        var cur = cur0;
        switch (periodType)
        {
            case TimerBuyPeriodType.Month:
            {
                var targetDay = periodDay < 1 ? 1 : periodDay > 31 ? 31 : periodDay;
                if (cur.Day > targetDay)
                {
                    cur = cur.AddMonths(1);
                }

                var maxDay = DateTime.DaysInMonth(cur.Year, cur.Month);
                cur = new DateTimeOffset(new DateTime(cur.Year, cur.Month, targetDay < maxDay ? targetDay : maxDay));
                break;
            }
            case TimerBuyPeriodType.Week:
            {
                // For weeks, periodDay is used as a DayOfWeek number clamped to 0..6, where 0 is
                // Sunday.
                var targetDow = periodDay < 0 ? 0 : periodDay > 6 ? 6 : periodDay;
                var curDow = (int)cur.DayOfWeek;
                // Gives 0 to 6 days forward: from a Wednesday (3) to a Monday (1) is (1 - 3 + 7) %
                // 7 = 5 days.
                var diff = (targetDow - curDow + 7) % 7;
                cur = cur.AddDays(diff);
                break;
            }
            // Daily plans start on the begin date itself.
            case TimerBuyPeriodType.Day:
                break;
        }

        // Returns null when the aligned first date already reaches the end, which makes the
        // generator return no dates.
        return ToYyyymmdd(cur) >= endYmd ? null : cur;
    }

    /// <summary>
    /// periodCount multiplies the step, so a count of 2 with weeks means every 14 days. A result on
    /// or after the end date is returned as null, which stops the generator loop.
    /// </summary>
    private static DateTimeOffset? GetNextTimerBuyDate(DateTimeOffset cur, int endYmd, TimerBuyPeriodType periodType, int periodCount)
    {
        // Each date is computed from the previous one. After a month-end clamp, AddMonths can keep
        // the shorter day: 28 Feb plus one month gives 28 Mar, so the caller applies the planned
        // day again.
        var next = periodType switch
        {
            TimerBuyPeriodType.Month => cur.AddMonths(periodCount),
            TimerBuyPeriodType.Week => cur.AddDays(periodCount * 7),
            TimerBuyPeriodType.Day => cur.AddDays(periodCount),
            _ => cur,
        };

        return ToYyyymmdd(next) >= endYmd ? null : next;
    }

    /// <summary>定投小计算器：按区间逐期生成申购记录；定投费率为百分比输入。</summary>
    public static (IReadOnlyList<LegacyAccountDealRecord> Deals, string? Error) BuildTimerBuyWhatIfDeals(
        TimerBuyPlan plan,
        IReadOnlyDictionary<int, decimal> navByDate)
    {
        // Checks run in a fixed order and the first failure wins, so only one message is reported
        // at a time.
        var code = (plan.FundCode ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请选择基金!");
        }

        // Begin must be strictly before end, matching the generator, which returns nothing
        // otherwise.
        if (plan.BeginYyyymmdd < 19000101 || plan.EndYyyymmdd < 19000101 || plan.BeginYyyymmdd >= plan.EndYyyymmdd)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请填写正确的定投起止日期!");
        }

        if (plan.PeriodCount < 1)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请选择有效的定投周期!");
        }

        if (plan.AmountPerPeriod <= 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请输入正确的每期定投金额!");
        }

        if (plan.FeeRate < 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "请输入正确的定投费率!");
        }

        var tradeDates = GenerateTimerBuyDates(
            plan.BeginYyyymmdd,
            plan.EndYyyymmdd,
            plan.PeriodType,
            plan.PeriodCount,
            plan.PeriodDay);
        if (tradeDates.Count == 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "所选区间内未生成定投日期，请调整起止日期或周期!");
        }

        var deals = new List<LegacyAccountDealRecord>();
        var idx = 1;
        foreach (var tradeDate in tradeDates)
        {
            // Dates with no NAV, or a NAV of zero or less, are skipped without any error. Only a
            // plan where every date is skipped fails, further below.
            if (!navByDate.TryGetValue(tradeDate, out var nav) || nav <= 0)
            {
                continue;
            }

            var calc = CalcPurchase(plan.AmountPerPeriod, plan.FeeRate, (double)nav, plan.ChargeTiming, plan.FeeRateMode);
            if (calc.Share <= 0)
            {
                continue;
            }

            // idx grows only when a record is added, so positions stay 1, 2, 3 even when dates are
            // skipped.
            deals.Add(new LegacyAccountDealRecord(
                2,
                idx++,
                code,
                tradeDate,
                ToDecimal(plan.AmountPerPeriod),
                ToDecimal(calc.Share),
                ToDecimal(calc.DealFee),
                ToDecimal(plan.FeeRate),
                NetNav: nav,
                RelatedDealId: 0,
                Data4: (int)plan.ChargeTiming,
                Data5: (int)plan.FeeRateMode,
                Data6: (int)plan.DividendMode,
                Remark: "定投计算器添加"));
        }

        if (deals.Count == 0)
        {
            return (Array.Empty<LegacyAccountDealRecord>(), "所选区间内各期均无可用净值，无法计算!");
        }

        return (deals, null);
    }

    /// <summary>定投小试：逐期申购 → what-if 持仓收益(+可选末期赎回)；现金分红/红利再投/定投货基按简化版接入。</summary>
    public static (DealWhatIfResult? Result, string? Error) SimulateTimerBuy(
        TimerBuyPlan plan,
        IReadOnlyDictionary<int, decimal> navByDate,
        decimal latestUnitNav = 0,
        int latestNavDateYyyymmdd = 0,
        IReadOnlyList<TimerBuyDividendEvent>? dividendEvents = null,
        IReadOnlyList<(int Ymd, decimal DayRatePercent)>? moneyMwfsyByDay = null)
    {
        // A blank fund name falls back to the trimmed code.
        var code = (plan.FundCode ?? string.Empty).Trim();
        var name = string.IsNullOrWhiteSpace(plan.FundName) ? code : plan.FundName.Trim();
        // When daily money-fund rates are supplied, the plan copy is switched to a zero percentage
        // fee before the purchases are built, and the money path is taken instead of NAV
        // simulation.
        if (moneyMwfsyByDay is not null && moneyMwfsyByDay.Count > 0)
        {
            plan = plan with { FeeRate = 0, FeeRateMode = DealFeeRateMode.Percentage };
        }

        var (purchases, buildError) = BuildTimerBuyWhatIfDeals(plan, navByDate);
        if (buildError is not null)
        {
            return (null, buildError);
        }

        if (purchases.Count == 0)
        {
            return (null, "未生成定投交易，无法计算!");
        }

        if (moneyMwfsyByDay is not null && moneyMwfsyByDay.Count > 0)
        {
            return SimulateTimerBuyMoneyMode(plan, purchases, moneyMwfsyByDay, code, name);
        }

        var deals = new List<LegacyAccountDealRecord>(purchases);
        // Dividend records are added after the purchases and may add reinvested shares, which the
        // what-if run then counts.
        AppendTimerBuyDividendDeals(plan, purchases, dividendEvents, navByDate, deals);
        var (nav, navYmd) = (latestUnitNav, latestNavDateYyyymmdd);
        // With no latest NAV given, the NAV with the newest date in navByDate is used. Since the
        // date starts from the passed value, which defaults to 0, only entries dated later than it
        // can replace it.
        if (nav <= 0)
        {
            foreach (var kv in navByDate)
            {
                if (kv.Key > navYmd)
                {
                    navYmd = kv.Key;
                    nav = kv.Value;
                }
            }
        }

        if (!plan.IncludeRedeem)
        {
            return (RunWhatIf(deals, code, name, nav, navYmd), null);
        }

        // The holding is taken from a first simulation. The redemption record then sells all of
        // it at the redeem day's NAV, its amount and fee worked out by CalcRedeem.
        var what = RunWhatIf(deals, code, name, nav, navYmd);
        // holdShare comes from the first simulation, so it includes any reinvested dividend
        // shares.
        var holdShare = what.Profit.HoldShare;
        if (holdShare <= 0)
        {
            return (null, "定投结束后持有份额为 0，无法赎回!");
        }

        // The redeem NAV is looked up on the redeem day only, with no fall-back to nearby dates.
        if (!navByDate.TryGetValue(plan.RedeemYyyymmdd, out var redeemNav) || redeemNav <= 0)
        {
            return (null, "赎回日期无可用净值，无法计算!");
        }

        var redeem = CalcRedeem((double)holdShare, (double)redeemNav, plan.RedeemFeeRatePercent);
        // The redeem record gets position deals.Count + 1 after purchases and dividends, and sells
        // the simulated holding as a decimal, with no double round trip.
        var all = new List<LegacyAccountDealRecord>(deals)
        {
            new(
                3,
                deals.Count + 1,
                code,
                plan.RedeemYyyymmdd,
                ToDecimal(redeem.Amount),
                holdShare,
                ToDecimal(redeem.DealFee),
                ToDecimal(plan.RedeemFeeRatePercent),
                NetNav: redeemNav,
                RelatedDealId: 0,
                Data4: 0,
                Data5: 0,
                Data6: 0,
                Remark: "定投计算器赎回"),
        };
        // Runs the simulation a second time with the redeem included. The as-of NAV and date are
        // the same as in the first run.
        return (RunWhatIf(all, code, name, nav, navYmd), null);
    }

    /// <summary>定投货基（MWFSY/wanfen 累积因子）小试：逐段累积因子 → 各期按历史因子换算份额 → 按未来因子恢复当日份额 → 赎回/市值/收益。</summary>
    private static (DealWhatIfResult? Result, string? Error) SimulateTimerBuyMoneyMode(
        TimerBuyPlan plan,
        IReadOnlyList<LegacyAccountDealRecord> purchaseDeals,
        IReadOnlyList<(int Ymd, decimal DayRatePercent)> moneyMwfsyByDay,
        string code,
        string name)
    {
        // Holds pairs of (date, running product) in ascending date order, built below from sorted
        // input.
        var prefix = new List<(int Ymd, decimal Factor)>();
        // Returns the running product of the last entry dated on or before ymd, or 1 when ymd
        // falls before every entry. The early break relies on prefix being sorted.
        decimal FactorAt(int ymd)
        {
            decimal fa = 1m;
            foreach (var (d, gm) in prefix)
            {
                if (d > ymd)
                {
                    break;
                }

                fa = gm;
            }

            return fa;
        }

        decimal accMul = 1m;
        foreach (var (ymd, rate) in moneyMwfsyByDay.OrderBy(x => x.Ymd))
        {
            // Each daily value is divided by 10000 and compounded onto the running product. Values
            // at or below -10000 are skipped, because they would make the factor zero or negative.
            if (rate > -10000m)
            {
                accMul *= 1m + rate / 10000m;
            }

            prefix.Add((ymd, accMul));
        }

        var maxPurchaseYmd = purchaseDeals.Max(d => d.TradeDate);
        var redeemOn = plan.IncludeRedeem && plan.RedeemYyyymmdd >= 19000101;
        // Shares are brought forward to the latest of the redeem day (when redeeming), the plan
        // end and the last purchase.
        var asOfYmdForRestore = Math.Max(redeemOn ? plan.RedeemYyyymmdd : 0, Math.Max(plan.EndYyyymmdd, maxPurchaseYmd));
        decimal totalShareT0 = 0;
        decimal totalCost = 0;
        foreach (var d in purchaseDeals)
        {
            var fBuy = FactorAt(d.TradeDate);
            var fTail = FactorAt(asOfYmdForRestore);
            // Each purchase grows by the ratio of the end factor to its buy-day factor: 100 shares
            // bought at factor 1.02 with an end factor of 1.05 become about 102.94.
            totalShareT0 += d.Share * (fTail / fBuy);
            totalCost += d.Amount;
        }

        if (totalShareT0 <= 0)
        {
            return (null, "定投结束后持有份额为 0，无法计算!");
        }

        decimal redeemAmount = 0;
        decimal redeemFee = 0;
        if (redeemOn)
        {
            // Shares are valued at 1.0 each, so the gross redeem value equals the share count.
            var redeemShare = totalShareT0 * 1.0m;
            // The fee is rounded to two decimals away from zero: 1000 shares at 0.5% give a fee of
            // 5 and an amount of 995.
            redeemFee = Math.Round(redeemShare * ToDecimal(plan.RedeemFeeRatePercent) / 100m, 2, MidpointRounding.AwayFromZero);
            redeemAmount = redeemShare - redeemFee;
        }

        // The reported date is the last factor date on or before the restore date, or the restore
        // date itself when there are none.
        var navYmd = asOfYmdForRestore;
        foreach (var (ymd, _) in prefix)
        {
            if (ymd <= asOfYmdForRestore)
            {
                navYmd = ymd;
            }
        }

        // After a full redeem nothing is held, so the holding and market value are 0, profit comes
        // from the redeem amount, and the cost-per-share value is passed as null.
        var holdShareAsOf = redeemOn ? 0m : totalShareT0;
        var holdMarket = redeemOn ? 0m : totalShareT0 * 1.0m;
        var profit = (redeemOn ? redeemAmount : holdMarket) - totalCost;
        var row = new DealWhatIfProfitRow(
            navYmd,
            1.0m,
            holdShareAsOf,
            holdMarket,
            totalCost,
            totalCost,
            holdShareAsOf > 0 ? totalCost / holdShareAsOf : null,
            profit,
            totalCost > 0 ? Math.Round(profit / totalCost * 100, 2, MidpointRounding.AwayFromZero) : null,
            0,
            redeemAmount);
        var deals = new List<DealWhatIfDealRow>();
        foreach (var d in purchaseDeals)
        {
            // Purchase rows keep their original share counts and NAVs. The factor growth appears
            // only in the summary row and the redeem row.
            deals.Add(new DealWhatIfDealRow(
                d.TradeDate,
                d.DealType,
                DealWhatIfCalculator.FormatDealTypeName(d.DealType),
                d.FundCode ?? code,
                d.Amount,
                d.Share,
                d.DealFee,
                d.FeeRate,
                d.NetNav,
                d.Remark ?? string.Empty));
        }

        if (redeemOn)
        {
            // The redeem row uses type 3 with NAV 1.0 and the fully grown share count.
            deals.Add(new DealWhatIfDealRow(
                plan.RedeemYyyymmdd,
                3,
                DealWhatIfCalculator.FormatDealTypeName(3),
                code,
                redeemAmount,
                totalShareT0,
                redeemFee,
                ToDecimal(plan.RedeemFeeRatePercent),
                1.0m,
                "定投计算器赎回"));
        }

        // The third result value is passed as null here.
        return (new DealWhatIfResult(row, deals, null), null);
    }

    /// <summary>红利再投/现金分红的模拟（简化版）。</summary>
    private static void AppendTimerBuyDividendDeals(
        TimerBuyPlan plan,
        IReadOnlyList<LegacyAccountDealRecord> purchaseDeals,
        IReadOnlyList<TimerBuyDividendEvent>? dividendEvents,
        IReadOnlyDictionary<int, decimal> navByDate,
        List<LegacyAccountDealRecord> output)
    {
        // Adds dividend records to output after the purchases already in it, and changes nothing
        // when there are no events.
        if (dividendEvents is null || dividendEvents.Count == 0)
        {
            return;
        }

        var reinvest = plan.DividendMode == DealDividendMode.Reinvest;
        var events = new List<(int EffYmd, int ExYmd, int? ReinvestYmd, decimal DivPerUnit)>();
        foreach (var ev in dividendEvents)
        {
            // Only events with a positive per-unit dividend and an ex date inside the plan's begin
            // to end range, inclusive, are used.
            if (ev.DivPerUnit <= 0 || ev.ExYmd < plan.BeginYyyymmdd || ev.ExYmd > plan.EndYyyymmdd)
            {
                continue;
            }

            // Reinvested dividends take effect on the reinvest date when one is given; cash
            // dividends always use the ex date.
            var effYmd = reinvest ? (ev.ReinvestYmd ?? ev.ExYmd) : ev.ExYmd;
            events.Add((effYmd, ev.ExYmd, ev.ReinvestYmd, ev.DivPerUnit));
        }

        if (events.Count == 0)
        {
            return;
        }

        events.Sort((a, b) => a.EffYmd.CompareTo(b.EffYmd));
        // Sums the shares bought on each date. The sorted keys let the loop below walk purchases
        // in date order alongside the sorted events.
        var accByDate = new SortedDictionary<int, decimal>();
        foreach (var d in purchaseDeals)
        {
            if (d.Share > 0)
            {
                accByDate[d.TradeDate] = accByDate.GetValueOrDefault(d.TradeDate) + d.Share;
            }
        }

        decimal runningShare = 0;
        // New records number on from the records already in output, which at this point are the
        // purchases.
        var tailIdx = output.Count;
        var en = accByDate.GetEnumerator();
        var enHas = en.MoveNext();
        foreach (var (effYmd, exYmd, reinYmd, divPer) in events)
        {
            // Counts only purchases dated strictly before the effective date, so shares bought on
            // that same day get no dividend.
            while (enHas && en.Current.Key < effYmd)
            {
                runningShare += en.Current.Value;
                enHas = en.MoveNext();
            }

            if (runningShare <= 0)
            {
                continue;
            }

            // The dividend is shares times per-unit amount, rounded to two decimals: 1234.5678
            // shares at 0.05 give 61.73.
            var div = Math.Round(runningShare * divPer, 2, MidpointRounding.AwayFromZero);
            if (div <= 0)
            {
                continue;
            }

            // A cash dividend does not change runningShare, and its NAV is left null when the ex
            // date has none.
            if (!reinvest)
            {
                tailIdx++;
                output.Add(new LegacyAccountDealRecord(
                    6,
                    tailIdx,
                    plan.FundCode,
                    exYmd,
                    div,
                    0,
                    0,
                    0,
                    NetNav: navByDate.TryGetValue(exYmd, out var cashNav) && cashNav > 0 ? cashNav : null,
                    RelatedDealId: 0,
                    Data4: 0,
                    Data5: 0,
                    Data6: 0,
                    Remark: "模拟现金分红"));
                continue;
            }

            // Tries the reinvest date's NAV first, then the ex date's. If neither has a positive
            // NAV, the dividend is dropped.
            var investYmd = reinYmd ?? exYmd;
            if (!navByDate.TryGetValue(investYmd, out var invNav) || invNav <= 0)
            {
                investYmd = exYmd;
                if (!navByDate.TryGetValue(investYmd, out invNav) || invNav <= 0)
                {
                    continue;
                }
            }

            // The added share is not rounded.
            var addShare = div / invNav;
            tailIdx++;
            output.Add(new LegacyAccountDealRecord(
                7,
                tailIdx,
                plan.FundCode,
                investYmd,
                div,
                addShare,
                0,
                0,
                NetNav: invNav,
                RelatedDealId: 0,
                Data4: 0,
                Data5: 0,
                Data6: 0,
                Remark: "模拟红利再投"));
            // Reinvested shares are added to the running total, so later dividends in the loop pay
            // on them too.
            runningShare += addShare;
        }

        en.Dispose();
    }
}
