using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 最新净值展示（与 WinForms <c>AccountPage.HoldingsGrid.cs::FormatUnitNavOrDash</c> 对齐）。
/// </summary>
public static class AccountHoldingsNavTextPresenter
{
    /// <summary>
    /// 有效净值渲染为 <c>0.####</c>；空值 / 非正值渲染 <c>---</c>（与 Win 同体）。
    /// </summary>
    public static string FormatOrDash(decimal? nav) =>
        nav is > 0m
            ? nav.Value.ToString("0.####", CultureInfo.InvariantCulture)
            : "---";

    /// <summary>
    /// 汇总行「成本」列：有效成本净值用 <c>0.####</c>，空值用 <c>---</c>；
    /// 注意：<c>cost = 0</c> 会渲染 "0"（与 Win <c>FormatCostNavOrDash</c> 对齐，不判 <c>&gt; 0m</c>）。
    /// </summary>
    public static string FormatCostNavOrDash(decimal? nav) =>
        nav is { } v
            ? v.ToString("0.####", CultureInfo.InvariantCulture)
            : "---";
}
