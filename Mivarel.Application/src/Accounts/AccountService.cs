/*
 * Loads an account's snapshot, positions and transaction page through the API client, retrying
 * each read once on transient failures. The full load runs all three reads concurrently and fails
 * if any of them fails. The overview load runs them in sequence, requires only the snapshot, and
 * substitutes empty lists when positions or transactions still fail. Both reject a blank token and
 * send it trimmed.
 */
namespace Mivarel.Application.Accounts;

public sealed class AccountService
{
    /// <summary>
    /// Total tries per read, so one retry, with no delay between tries.
    /// </summary>
    private const int MaxReadAttempts = 2;
    private readonly IAccountApiClient _apiClient;

    public AccountService(IAccountApiClient apiClient)
    {
        _apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
    }

    public async Task<AccountReadModel> LoadReadModelAsync(
        string accessToken,
        int pageNo,
        int pageSize,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentException("Access token is required.", nameof(accessToken));
        }

        // Non-positive paging falls back to defaults: pageNo 0 and pageSize -5 become 1 and 20.
        var normalizedPageNo = pageNo <= 0 ? 1 : pageNo;
        var normalizedPageSize = pageSize <= 0 ? 20 : pageSize;
        var normalizedToken = accessToken.Trim();

        var snapshotTask = ExecuteReadWithRetryAsync(
            ct => _apiClient.GetAccountSnapshotAsync(normalizedToken, ct),
            cancellationToken);
        var positionsTask = ExecuteReadWithRetryAsync(
            ct => _apiClient.GetAccountPositionsAsync(normalizedToken, ct),
            cancellationToken);
        var transactionsTask = ExecuteReadWithRetryAsync(
            ct => _apiClient.GetAccountTransactionsAsync(normalizedToken, normalizedPageNo, normalizedPageSize, ct),
            cancellationToken);
        // All three tasks are already running; WhenAll rethrows a failure if any occurred, and the
        // awaits below only collect completed results.
        await Task.WhenAll(snapshotTask, positionsTask, transactionsTask);

        var snapshot = await snapshotTask;
        var positions = await positionsTask;
        var transactions = await transactionsTask;
        return new AccountReadModel(snapshot, positions, transactions);
    }

    /// <summary>资产总览页只需资产快照、持仓和最近流水；持仓与流水独立降级，避免单个失败拖垮首页。</summary>
    public async Task<AccountReadModel> LoadOverviewReadModelAsync(
        string accessToken,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentException("Access token is required.", nameof(accessToken));
        }

        var normalizedToken = accessToken.Trim();
        // No fallback here: a snapshot failure after retry aborts the overview.
        var snapshot = await ExecuteReadWithRetryAsync(
            ct => _apiClient.GetAccountSnapshotAsync(normalizedToken, ct),
            cancellationToken);

        IReadOnlyList<AccountPositionItem> positions = Array.Empty<AccountPositionItem>();
        // Any exception from this read is swallowed, leaving an empty list.
        try
        {
            positions = await ExecuteReadWithRetryAsync(
                ct => _apiClient.GetAccountPositionsAsync(normalizedToken, ct),
                cancellationToken);
        }
        catch
        {
            positions = Array.Empty<AccountPositionItem>();
        }

        IReadOnlyList<AccountTransactionItem> transactions = Array.Empty<AccountTransactionItem>();
        try
        {
            // Always the first page of 20, independent of any caller paging.
            transactions = await ExecuteReadWithRetryAsync(
                ct => _apiClient.GetAccountTransactionsAsync(normalizedToken, 1, 20, ct),
                cancellationToken);
        }
        catch
        {
            transactions = Array.Empty<AccountTransactionItem>();
        }

        return new AccountReadModel(snapshot, positions, transactions);
    }

    /// <summary>
    /// Only retryable failures with tries left are caught. On the last try the filter is false, so
    /// that exception propagates with its original stack. E.g. a 503 then a 404 surfaces the 404,
    /// and two 503s surface the second.
    /// </summary>
    private static async Task<T> ExecuteReadWithRetryAsync<T>(
        Func<CancellationToken, Task<T>> action,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(action);

        Exception? lastFailure = null;
        for (var attempt = 1; attempt <= MaxReadAttempts; attempt++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                return await action(cancellationToken);
            }
            catch (Exception exception) when (IsRetryableReadFailure(exception, cancellationToken) && attempt < MaxReadAttempts)
            {
                lastFailure = exception;
            }
        }

        throw lastFailure ?? new InvalidOperationException("Read retry failed with unknown error.");
    }

    internal static bool IsRetryableReadFailure(Exception exception, CancellationToken cancellationToken)
    {
        // Cancellation by the caller's own token is never retried.
        if (exception is OperationCanceledException && cancellationToken.IsCancellationRequested)
        {
            return false;
        }

        // Other task cancellations, such as an HttpClient timeout while the caller's token is
        // still live, are retried.
        if (exception is TaskCanceledException)
        {
            return true;
        }

        if (exception is not HttpRequestException httpException)
        {
            return false;
        }

        if (!httpException.StatusCode.HasValue)
        {
            // A missing status code means no response status was received, as with connection
            // failures, so the read is retried.
            return true;
        }

        var statusCode = (int)httpException.StatusCode.Value;
        // Timeouts, throttling and server errors retry: 503 gives true, 404 gives false.
        return statusCode is 408 or 429 or >= 500;
    }
}
