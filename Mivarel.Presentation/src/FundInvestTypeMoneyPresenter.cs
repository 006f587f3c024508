/*
 * Decides whether a fund's invest type counts as a money fund and supplies the copy strings used
 * for that type. The check is a plain ordinal substring test on the trimmed text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundInvestTypeMoneyCopyPresenter
{
    public static string MoneyTypeExact => FundDetailPeerFundsCopyPresenter.MoneyType;

    public static string MoneyNeedle =>
        UiMessages.Get("FundInvestTypeMoney" + nameof(MoneyNeedle), "货币");
}

public static class FundInvestTypeMoneyPresenter
{
    public static bool IsMoneyLike(string? investType)
    {
        if (string.IsNullOrWhiteSpace(investType))
        {
            return false;
        }

        var t = investType.Trim();
        // The exact-match test is also covered by the Contains test, so any trimmed value
        // containing "货币" returns true. Null, empty and whitespace input return false.
        return t.Equals("货币型", StringComparison.Ordinal)
               || t.Contains("货币", StringComparison.Ordinal);
    }
}
