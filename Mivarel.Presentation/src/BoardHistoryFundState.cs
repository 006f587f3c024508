/*
 * Keeps the code and name of the fund chosen for the history modal; Set turns null into empty
 * strings, and HasFund is false while the code is empty or whitespace.
 */
namespace Mivarel.Presentation;

/// <summary>Selected fund context for shared history modal.</summary>
public sealed class BoardHistoryFundState
{
    public string FundCode { get; set; } = string.Empty;
    public string FundName { get; set; } = string.Empty;

    public bool HasFund => !string.IsNullOrWhiteSpace(FundCode);

    public void Set(string fundCode, string fundName)
    {
        FundCode = fundCode ?? string.Empty;
        FundName = fundName ?? string.Empty;
    }

    public void Clear()
    {
        FundCode = string.Empty;
        FundName = string.Empty;
    }
}
