using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 可选金额（市值 / 成本 / 收益）格式化：无值显示 <c>---</c>，有值两位小数。
/// 与 <see cref="AccountInvestTextPresenter.FormatMoney"/> 并存，专供 legacy 路由常量回归测试。
/// </summary>
public static class AccountMoneyOptionalTextPresenter
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// The invariant culture always gives a dot separator, whatever the user's locale; 1234.5
    /// becomes "1234.50".
    /// </summary>
    public static string FormatOrDash(decimal? value) =>
        value is { } v ? v.ToString("0.00", Inv) : "---";
}
