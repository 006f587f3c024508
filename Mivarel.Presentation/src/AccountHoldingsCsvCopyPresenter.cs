using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 持仓复制文案（表头表提取保留）；实际 CSV 在 <see cref="AccountHoldingsCsvExport"/>（与 WinForms 同体）。
/// </summary>
public static class AccountHoldingsCsvCopyPresenter
{
    /// <summary>
    /// The 19 names must stay in the same order as the fields in
    /// AccountHoldingsCsvExport.BuildDataLine.
    /// </summary>
    public static string HeaderLine =>
        UiMessages.Get(
            "AccountHoldingsCsvHeaderLine",
            "代码,名称,最新日期,净值,净值涨幅,持有份额,持有市值,日比较收益,日比较收益率,日比较相对收益率,累计收益,累计收益率,累计成本,累计投入,累计赎回,累计分红,转出金额,转入金额,投资类型");
}
