/*
 * Formats the final status line from a detail, a tone, an optional retry hint and a
 * caller-supplied time.
 */
namespace Mivarel.Presentation;

public sealed record AccountCenterOperationStatusState(
    string StatusText,
    AccountOperationStatusTone Tone,
    string RetryHintText);

public static class AccountCenterOperationStatusPresenter
{
    public static AccountCenterOperationStatusState Build(string? detail, AccountOperationStatusTone tone, string? retryHint, DateTime now)
    {
        var normalizedDetail = detail?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalizedDetail))
        {
            normalizedDetail = "已完成";
        }

        // A non-blank retryHint wins after trimming; otherwise Error gets a default hint and every
        // other tone an empty string, so a null hint with Error yields the default.
        var normalizedRetry = !string.IsNullOrWhiteSpace(retryHint)
            ? retryHint!.Trim()
            : tone == AccountOperationStatusTone.Error
                ? "请稍后重试。"
                : string.Empty;

        return new AccountCenterOperationStatusState(
            $"最近操作：{now:yyyy-MM-dd HH:mm:ss}（{normalizedDetail}）",
            tone,
            normalizedRetry);
    }
}
