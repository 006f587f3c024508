/*
 * Carries a deal check's outcome: valid with no message, or invalid with text to show.
 */
namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>买卖输入校验结果。</summary>
public sealed record DealValidationResult(bool IsValid, string? ErrorMessage)
{
    public static DealValidationResult Ok() => new(true, null);

    public static DealValidationResult Fail(string message) => new(false, message);
}
