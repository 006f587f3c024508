/*
 * Outcome of writing a deal: Ok carries the file path and new deal id, while Fail carries only a
 * message and leaves path and id null.
 */
namespace Mivarel.Application.Accounts;

/// <summary>写交易的结果。</summary>
public sealed record LegacyAccountDealWriteResult(
    bool Succeeded,
    string? FilePath,
    string? ErrorMessage,
    int? NewDealId = null)
{
    public static LegacyAccountDealWriteResult Ok(string filePath, int dealId) =>
        new(true, filePath, null, dealId);

    public static LegacyAccountDealWriteResult Fail(string message) =>
        new(false, null, message);
}
