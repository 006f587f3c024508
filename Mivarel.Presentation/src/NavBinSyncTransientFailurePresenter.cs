/*
 * Decides which sync error messages count as transient, so the controller can schedule backoff
 * retries, and holds the delays those retries wait through.
 */
namespace Mivarel.Presentation;

public static class NavBinSyncTransientFailurePresenter
{
    /// <summary>
    /// A null or blank message is not transient. Auth failures are ruled out first, so a message
    /// that matches both kinds counts as not transient. Otherwise, substring matching looks for
    /// exception names, timeout, connection and DNS phrases, gateway status codes and download or
    /// unzip failure text. "502" matches anywhere in the message, including inside longer numbers.
    /// </summary>
    public static bool IsTransient(string? errorMessage)
    {
        if (string.IsNullOrWhiteSpace(errorMessage))
        {
            return false;
        }

        if (NavBinAuthSyncFailurePresenter.IsAuthFailure(errorMessage))
        {
            return false;
        }

        return errorMessage.Contains("HttpRequestException", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("TaskCanceledException", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("Timeout", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("timed out", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("超时", StringComparison.Ordinal)
               || errorMessage.Contains("connection", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("连接", StringComparison.Ordinal)
               || errorMessage.Contains("Name or service not known", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("No such host", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("502", StringComparison.Ordinal)
               || errorMessage.Contains("503", StringComparison.Ordinal)
               || errorMessage.Contains("504", StringComparison.Ordinal)
               || errorMessage.Contains("下载 zip 失败", StringComparison.Ordinal)
               || errorMessage.Contains("zip 解压/校验失败", StringComparison.Ordinal);
    }
}

public static class NavBinSyncRetrySchedulePresenter
{
    /// <summary>
    /// RunBackoffRetriesAsync waits through these delays in order after each failed attempt, so at
    /// most three retries follow a transient failure.
    /// </summary>
    public static IReadOnlyList<TimeSpan> BackoffDelays { get; } =
    [
        TimeSpan.FromSeconds(30),
        TimeSpan.FromMinutes(2),
        TimeSpan.FromMinutes(5),
    ];
}
