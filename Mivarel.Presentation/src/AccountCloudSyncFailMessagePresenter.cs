/*
 * Builds the cloud-sync failure message from the trimmed detail, or the unknown-error text when
 * blank, then appends the retain hint after a full-width semicolon unless already present.
 */
namespace Mivarel.Presentation;

public static class AccountCloudSyncFailMessagePresenter
{
    private static string RetainHint => AccountResidualTailCopyPresenter.CloudRetainHint;

    /// <summary>格式化云端同步失败文案。</summary>
    public static string Format(string? detail)
    {
        var body = string.IsNullOrWhiteSpace(detail)
            ? AccountResidualTailCopyPresenter.CloudUnknownError
            : detail.Trim();
        if (body.Contains(RetainHint, StringComparison.Ordinal))
        {
            return body;
        }

        return $"{body}；{RetainHint}";
    }
}
