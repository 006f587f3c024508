/*
 * Turns a fund code, a fund name and an optional status text into a plan saying whether a fund
 * selection should open. A blocked plan carries only the status; an open plan carries the code and
 * name, with nulls replaced by empty strings.
 */
namespace Mivarel.Presentation;

public static class AccountFundSelectionPresenter
{
    public static AccountFundSelectionPlan Build(string fundCode, string fundName, string? missingFundCodeMidStatus = null)
    {
        // Both checks must hold, so a blank code with no status still opens: Build("", "X") gives
        // ShouldOpen true with an empty FundCode.
        if (!string.IsNullOrWhiteSpace(missingFundCodeMidStatus) && string.IsNullOrWhiteSpace(fundCode))
        {
            return AccountFundSelectionPlan.Blocked(missingFundCodeMidStatus);
        }

        return AccountFundSelectionPlan.Open(fundCode ?? string.Empty, fundName ?? string.Empty);
    }
}

public sealed record AccountFundSelectionPlan(
    bool ShouldOpen,
    string FundCode,
    string FundName,
    string? MidStatus)
{
    public static AccountFundSelectionPlan Open(string fundCode, string fundName)
    {
        return new(true, fundCode, fundName, null);
    }

    public static AccountFundSelectionPlan Blocked(string midStatus)
    {
        return new(false, string.Empty, string.Empty, midStatus);
    }
}
