/*
 * Supplies the wording for fund detail allocation insights. Each property and each Format method
 * asks UiMessages.Get for a message key, passing the Chinese text as the default. The Format
 * methods fill the returned template with string.Format. Because the properties are
 * expression-bodied, the lookup runs again on every access. Weights, totals and deltas are passed
 * in as percentages and shown with two decimals, and formatting follows
 * CultureInfo.CurrentCulture, so the decimal separator depends on the current culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailAllocationInsightCopyPresenter
{
    public static string Elevated => UiMessages.Get("FdAllocElevated", "偏高");
    public static string Medium => UiMessages.Get("FdAllocMedium", "中等");
    public static string Dispersed => UiMessages.Get("FdAllocDispersed", "分散");
    public static string Industry => UiMessages.Get("FdAllocIndustry", "行业");
    public static string Stock => UiMessages.Get("FdAllocStock", "股票");
    public static string Equity => UiMessages.Get("FdAllocEquity", "权益");
    public static string AShare => UiMessages.Get("FdAllocAShare", "A股");
    public static string Bond => UiMessages.Get("FdAllocBond", "债券");
    public static string FixedIncome => UiMessages.Get("FdAllocFixedIncome", "固定收益");
    public static string TreasuryBond => UiMessages.Get("FdAllocTreasuryBond", "国债");
    public static string CorporateBond => UiMessages.Get("FdAllocCorporateBond", "企业债");
    public static string FinancialBond => UiMessages.Get("FdAllocFinancialBond", "金融债");
    public static string Cash => UiMessages.Get("FdAllocCash", "现金");
    public static string Currency => UiMessages.Get("FdAllocCurrency", "货币");
    public static string BankDeposit => UiMessages.Get("FdAllocBankDeposit", "银行存款");
    public static string ClearingReserve => UiMessages.Get("FdAllocClearingReserve", "清算备付金");
    public static string DepositMargin => UiMessages.Get("FdAllocDepositMargin", "存出保证金");
    public static string Asset => UiMessages.Get("FdAllocAsset", "资产");
    public static string EquityHigh => UiMessages.Get("FdAllocEquityHigh", "权益仓位偏高");
    public static string FixedIncomeHigh => UiMessages.Get("FdAllocFixedIncomeHigh", "固收仓位偏高");
    public static string CashShareHigh => UiMessages.Get("FdAllocCashShareHigh", "现金类占比偏高");
    public static string StockBondBalanced => UiMessages.Get("FdAllocStockBondBalanced", "股债均衡");
    public static string StockPosition => UiMessages.Get("FdAllocStockPosition", "股票仓位");
    public static string BondPosition => UiMessages.Get("FdAllocBondPosition", "债券仓位");

    /// <summary>
    /// The count is inserted as it is; with the default template, 5 gives "披露 5 个行业".
    /// </summary>
    public static string FormatDiscloseIndustryCount(int count) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocDiscloseIndustryCount", "披露 {0} 个行业"), count);

    /// <summary>
    /// The 0.00 format rounds to two places: 99.996 shows as 100.00 and 12.3 shows as 12.30 in a
    /// culture that uses a dot.
    /// </summary>
    public static string FormatTotalApprox(double total) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocTotalApprox", "合计约 {0:0.00}%"), total);

    /// <summary>
    /// top3 is formatted to two decimals, while the concentration text is inserted verbatim, so the
    /// caller chooses that word.
    /// </summary>
    public static string FormatTop3Concentration(double top3, string concentration) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocTop3Concentration", "前三合计约 {0:0.00}%（集中度{1}）"), top3, concentration);

    public static string FormatDiscloseAssetCount(int count) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocDiscloseAssetCount", "披露 {0} 类资产"), count);

    /// <summary>
    /// The stock, bond and cash formatters differ only in key and default label; a weight of 45
    /// shows as 45.00%.
    /// </summary>
    public static string FormatStockWeight(double weight) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocStockWeight", "股票 {0:0.00}%"), weight);

    public static string FormatBondWeight(double weight) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocBondWeight", "债券 {0:0.00}%"), weight);

    public static string FormatCashWeight(double weight) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocCashWeight", "现金 {0:0.00}%"), weight);

    /// <summary>
    /// The arguments fill placeholders {0} to {5} in order. The sign goes directly before the delta
    /// and the template adds none, so sign "+" with delta 2.5 ends in "（+2.50pct）". The delta is
    /// not checked against previousTop3 and currentTop3.
    /// </summary>
    public static string FormatCompareWithTop3(
        string reportDate,
        string top1,
        double previousTop3,
        double currentTop3,
        string sign,
        double delta) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocCompareWithTop3", "对比上期 {0}：{1}；前三 {2:0.00}%→{3:0.00}%（{4}{5:0.00}pct）"),
            reportDate, top1, previousTop3, currentTop3, sign, delta);

    /// <summary>
    /// Shorter form with only the report date and the top item, without the top-three totals.
    /// </summary>
    public static string FormatCompareTop1Only(string reportDate, string top1) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocCompareTop1Only", "对比上期 {0}：{1}"), reportDate, top1);

    /// <summary>
    /// Reports the top item with a single weight; categoryLabel names the kind of item that ranks
    /// first.
    /// </summary>
    public static string FormatTop1Unchanged(string categoryLabel, string currentLabel, double weight) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocTop1Unchanged", "第一大{0}仍为 {1}（{2:0.00}%）"),
            categoryLabel, currentLabel, weight);

    /// <summary>
    /// Follows the same sign rule as FormatCompareWithTop3. A move from 30 to 32.5, with sign "+"
    /// and delta 2.5, shows "30.00%→32.50%（+2.50pct）".
    /// </summary>
    public static string FormatTop1SameShift(
        string categoryLabel,
        string currentLabel,
        double previousWeight,
        double currentWeight,
        string sign,
        double delta) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocTop1SameShift", "第一大{0}仍为 {1}：{2:0.00}%→{3:0.00}%（{4}{5:0.00}pct）"),
            categoryLabel, currentLabel, previousWeight, currentWeight, sign, delta);

    /// <summary>
    /// Shows the previous and current top items, each with its own weight, and adds no sign or
    /// delta.
    /// </summary>
    public static string FormatTop1Changed(
        string categoryLabel,
        string previousLabel,
        double previousWeight,
        string currentLabel,
        double currentWeight) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocTop1Changed", "第一大{0}变动：{1} {2:0.00}%→{3} {4:0.00}%"),
            categoryLabel, previousLabel, previousWeight, currentLabel, currentWeight);

    /// <summary>
    /// Gives one bucket, named by label, the same layout as FormatTop1SameShift; for example, 5 to
    /// 3.2 with sign "-" and delta 1.8 ends in "（-1.80pct）".
    /// </summary>
    public static string FormatBucketDelta(string label, double previous, double current, string sign, double delta) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdAllocBucketDelta", "{0} {1:0.00}%→{2:0.00}%（{3}{4:0.00}pct）"),
            label, previous, current, sign, delta);
}
