/*
 * Holds mutable trade-flow filter fields and converts them to and from
 * AccountTradeFlowFilterOptions. Clear restores the same defaults as a new instance, with cash
 * deals hidden.
 */
namespace Mivarel.Presentation;

public sealed class AccountTradeFlowFilterState
{
    public string FundFilter { get; set; } = string.Empty;

    public bool HideDividendSplit { get; set; }

    public bool HideCash { get; set; } = true;

    public AccountTradeFlowFilterOptions ToOptions() =>
        new(FundFilter, HideDividendSplit, HideCash);

    public void ApplyOptions(AccountTradeFlowFilterOptions options)
    {
        // A null code becomes empty and the rest is trimmed, so applying options always leaves a
        // non-null filter.
        FundFilter = options.FundCodeFilter?.Trim() ?? string.Empty;
        HideDividendSplit = options.HideDividendSplit;
        HideCash = options.HideCashDeals;
    }

    public void Clear()
    {
        FundFilter = string.Empty;
        HideDividendSplit = false;
        HideCash = true;
    }
}
