/*
 * Holds three optional fund text fields.
 */
namespace Mivarel.Application.Funds;


public readonly record struct FundDetailLocalEnrichment(
    string? SetupDateText,
    string? CompanyText,
    string? ManagerText)
{
    /// <summary>
    /// False when every field is null, empty or whitespace only.
    /// </summary>
    public bool HasAny =>
        !string.IsNullOrWhiteSpace(SetupDateText) ||
        !string.IsNullOrWhiteSpace(CompanyText) ||
        !string.IsNullOrWhiteSpace(ManagerText);
}
