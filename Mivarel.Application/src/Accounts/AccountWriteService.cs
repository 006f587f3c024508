/*
 * Runs account writes (add or remove favorite, update preferences) through one shared pipeline.
 * Each public method normalizes its inputs into an AccountWriteRequest and hands a lambda over the
 * matching API client call to ExecuteWriteAsync. That method validates, runs the write with
 * retries, and then reloads the account snapshot with its own retries. An accepted write is never
 * turned into a failure by a reload error that the fallback predicate accepts; instead that error
 * is appended to the result message.
 */
namespace Mivarel.Application.Accounts;

public sealed class AccountWriteService
{
    /// <summary>
    /// Counts include the first try, so 2 means at most one retry; there is no delay between
    /// attempts.
    /// </summary>
    private const int MaxWriteAttempts = 2;
    private const int MaxSnapshotReloadAttempts = 2;
    private readonly IAccountApiClient _apiClient;

    public AccountWriteService(IAccountApiClient apiClient)
    {
        _apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
    }

    /// <summary>
    /// Null arguments become empty strings after trimming. Only the request id and token are
    /// validated downstream, so an empty fund code reaches the API client as is.
    /// </summary>
    public Task<AccountWriteResult> AddFavoriteAsync(
        string accessToken,
        string requestId,
        string fundCode,
        string fundName,
        CancellationToken cancellationToken)
    {
        var request = new AccountWriteRequest(
            requestId?.Trim() ?? string.Empty,
            fundCode?.Trim() ?? string.Empty,
            fundName?.Trim() ?? string.Empty);

        return ExecuteWriteAsync(
            accessToken,
            request,
            (token, req, ct) => _apiClient.AddFavoriteAsync(token, req, ct),
            cancellationToken);
    }

    public Task<AccountWriteResult> RemoveFavoriteAsync(
        string accessToken,
        string requestId,
        string fundCode,
        string fundName,
        CancellationToken cancellationToken)
    {
        var request = new AccountWriteRequest(
            requestId?.Trim() ?? string.Empty,
            fundCode?.Trim() ?? string.Empty,
            fundName?.Trim() ?? string.Empty);

        return ExecuteWriteAsync(
            accessToken,
            request,
            (token, req, ct) => _apiClient.RemoveFavoriteAsync(token, req, ct),
            cancellationToken);
    }

    /// <summary>
    /// The payload is checked here because the request has no fund fields to carry the update; both
    /// are sent as empty strings.
    /// </summary>
    public Task<AccountWriteResult> UpdatePreferencesAsync(
        string accessToken,
        string requestId,
        IReadOnlyDictionary<string, string> payload,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(payload);

        var request = new AccountWriteRequest(
            requestId?.Trim() ?? string.Empty,
            string.Empty,
            string.Empty,
            payload);

        return ExecuteWriteAsync(
            accessToken,
            request,
            (token, req, ct) => _apiClient.UpdatePreferencesAsync(token, req, ct),
            cancellationToken);
    }

    private async Task<AccountWriteResult> ExecuteWriteAsync(
        string accessToken,
        AccountWriteRequest request,
        Func<string, AccountWriteRequest, CancellationToken, Task<AccountWriteResult>> writeAsync,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentException("Access token is required.", nameof(accessToken));
        }

        // RequestId was already trimmed by the caller, so a whitespace-only id arrives here empty
        // and throws.
        if (string.IsNullOrWhiteSpace(request.RequestId))
        {
            throw new ArgumentException("Request id is required.", nameof(request));
        }

        // The trimmed token is captured once so the write and the snapshot reload use the same
        // value.
        var normalizedToken = accessToken.Trim();

        var writeResult = await ExecuteWriteWithRetryAsync(
            ct => writeAsync(normalizedToken, request, ct),
            cancellationToken);

        // A rejected write is returned unchanged, without reloading the snapshot.
        if (!writeResult.Accepted)
        {
            return writeResult;
        }

        try
        {
            var snapshot = await ExecuteSnapshotReloadWithRetryAsync(
                ct => _apiClient.GetAccountSnapshotAsync(normalizedToken, ct),
                cancellationToken);

            // A blank reloaded version keeps the write's version. For example, write "v7" with
            // reload "" gives "v7", while reload "v8" gives "v8".
            var mergedSnapshotVersion = string.IsNullOrWhiteSpace(snapshot.SnapshotVersion)
                ? writeResult.SnapshotVersion
                : snapshot.SnapshotVersion;

            return writeResult with
            {
                SnapshotVersion = mergedSnapshotVersion
            };
        }
        catch (Exception exception) when (ShouldFallbackOnSnapshotReloadFailure(exception, cancellationToken))
        {
            // Only exceptions matched by ShouldFallbackOnSnapshotReloadFailure land here. Any
            // other reload exception propagates even though the write itself was accepted.
            return writeResult with
            {
                Message = BuildSnapshotReloadFallbackMessage(writeResult.Message, exception.Message)
            };
        }
    }

    /// <summary>
    /// Returns the first successful result. The filter requires attempt &lt; MaxWriteAttempts, so a
    /// failure on the last attempt, or a non-retryable failure on any attempt, propagates as the
    /// original exception.
    /// </summary>
    private static async Task<AccountWriteResult> ExecuteWriteWithRetryAsync(
        Func<CancellationToken, Task<AccountWriteResult>> action,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(action);

        Exception? lastException = null;
        for (var attempt = 1; attempt <= MaxWriteAttempts; attempt++)
        {
            // Cancellation is checked before each attempt, so a cancelled token stops the loop
            // before a retry starts.
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                return await action(cancellationToken);
            }
            catch (Exception exception) when (IsRetryableWriteFailure(exception, cancellationToken) && attempt < MaxWriteAttempts)
            {
                lastException = exception;
            }
        }

        throw lastException ?? new InvalidOperationException("Write retry failed with unknown error.");
    }

    /// <summary>
    /// Follows the same loop as ExecuteWriteWithRetryAsync but uses its own attempt limit and the
    /// read-failure predicate directly.
    /// </summary>
    private static async Task<AccountSnapshot> ExecuteSnapshotReloadWithRetryAsync(
        Func<CancellationToken, Task<AccountSnapshot>> action,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(action);

        Exception? lastException = null;
        for (var attempt = 1; attempt <= MaxSnapshotReloadAttempts; attempt++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                return await action(cancellationToken);
            }
            catch (Exception exception) when (AccountService.IsRetryableReadFailure(exception, cancellationToken) && attempt < MaxSnapshotReloadAttempts)
            {
                lastException = exception;
            }
        }

        throw lastException ?? new InvalidOperationException("Snapshot reload retry failed with unknown error.");
    }

    private static bool ShouldFallbackOnSnapshotReloadFailure(Exception exception, CancellationToken cancellationToken)
        // Preserve the accepted write semantics when only the follow-up reload is unstable.
        => AccountService.IsRetryableReadFailure(exception, cancellationToken);

    /// <summary>
    /// A blank base message becomes "ok" and a blank reload message becomes "unknown error". For
    /// example, "" and " timeout " give "ok; snapshot reload failed: timeout".
    /// </summary>
    private static string BuildSnapshotReloadFallbackMessage(string baseMessage, string reloadFailureMessage)
    {
        var normalizedBaseMessage = string.IsNullOrWhiteSpace(baseMessage) ? "ok" : baseMessage.Trim();
        var normalizedReloadFailureMessage = string.IsNullOrWhiteSpace(reloadFailureMessage)
            ? "unknown error"
            : reloadFailureMessage.Trim();

        return $"{normalizedBaseMessage}; snapshot reload failed: {normalizedReloadFailureMessage}";
    }

    /// <summary>
    /// Write retries use the same predicate as read retries; this is internal rather than private
    /// so other code in the assembly can call it.
    /// </summary>
    internal static bool IsRetryableWriteFailure(Exception exception, CancellationToken cancellationToken)
        => AccountService.IsRetryableReadFailure(exception, cancellationToken);
}
