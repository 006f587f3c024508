/*
 * Coordinates fund detail loading through one shared version counter, so that only the most recent
 * request can produce results the caller applies. Start issues a new id and a fallback state the
 * UI can show at once; LoadAsync is then given that request and fetches detail and supplement at
 * the same time. After each await it checks the id against the counter and returns Ignored once a
 * newer Start or InvalidatePending has happened. A detail failure yields Failed with the fallback
 * state plus failure copy. A supplement failure after detail succeeds yields Partial with the
 * detail-based state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Keeps detail loading safe against overlapping requests.
/// The caller owns UI updates; this type owns request versioning and state fallback.
/// </summary>
public sealed class FundDetailLoadCoordinator
{
    private readonly FundDetailPresenter _fundDetailPresenter;
    private readonly IFundDetailApiClient _fundDetailApiClient;
    private readonly IFundDetailSupplementApiClient _fundDetailSupplementApiClient;
    /// <summary>
    /// Holds the id of the latest request. It is changed only through Interlocked.Increment and
    /// read with Volatile.Read, so it can be checked from whichever thread resumes after an await.
    /// </summary>
    private int _requestVersion;

    public FundDetailLoadCoordinator(
        FundDetailPresenter fundDetailPresenter,
        IFundDetailApiClient fundDetailApiClient,
        IFundDetailSupplementApiClient fundDetailSupplementApiClient)
    {
        _fundDetailPresenter = fundDetailPresenter ?? throw new ArgumentNullException(nameof(fundDetailPresenter));
        _fundDetailApiClient = fundDetailApiClient ?? throw new ArgumentNullException(nameof(fundDetailApiClient));
        _fundDetailSupplementApiClient = fundDetailSupplementApiClient ?? throw new ArgumentNullException(nameof(fundDetailSupplementApiClient));
    }

    /// <summary>
    /// Starts a new request immediately and returns the fallback state the UI can render.
    /// </summary>
    public FundDetailLoadRequest Start(FundBoardSnapshot board, FundDetailLocalEnrichment? localEnrichment = null)
    {
        ArgumentNullException.ThrowIfNull(board);

        // Because the increment is atomic, each Start gets a distinct id even when called
        // concurrently, and every earlier id becomes outdated.
        var requestId = Interlocked.Increment(ref _requestVersion);
        var fallbackState = _fundDetailPresenter.BuildFallback(board, localEnrichment);
        return new FundDetailLoadRequest(requestId, board, fallbackState);
    }

    public void InvalidatePending()
    {
        // Advances the version without issuing a request, so any LoadAsync still running returns
        // Ignored at its next check.
        Interlocked.Increment(ref _requestVersion);
    }

    public bool IsCurrentRequest(int requestId)
    {
        // Lets the caller check again before applying a result, because the version may change
        // after LoadAsync returns.
        return requestId == Volatile.Read(ref _requestVersion);
    }

    /// <summary>
    /// Executes the network-sensitive part of loading. Cancellation and request versions stop stale work from mutating state.
    /// </summary>
    public async Task<FundDetailLoadResult> LoadAsync(FundDetailLoadRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Exits before any network call; the Ignored result carries the fallback state unchanged.
        if (cancellationToken.IsCancellationRequested || IsOutdated(request.RequestId))
        {
            return FundDetailLoadResult.Ignored(request.RequestId, request.FallbackState);
        }

        // Both calls start before either is awaited, so they run at the same time. StartAsTask
        // turns a synchronous throw from a client into a faulted task, so the catch blocks below
        // handle it instead of it escaping before the try.
        var detailTask = StartAsTask(() => _fundDetailApiClient.GetFundDetailAsync(request.Board.Code, cancellationToken));
        var supplementTask = StartAsTask(() => _fundDetailSupplementApiClient.GetSupplementAsync(request.Board.Code, cancellationToken));

        try
        {
            var detail = await detailTask;
            if (IsOutdated(request.RequestId))
            {
                // The supplement task is abandoned here; observing it stops a later fault from
                // going unobserved.
                ObserveTask(supplementTask);
                return FundDetailLoadResult.Ignored(request.RequestId, request.FallbackState);
            }

            // The loaded state is built before the supplement is awaited, so a supplement failure
            // can still return the detail data as Partial.
            var loadedState = _fundDetailPresenter.BuildLoaded(request.Board, detail);

            try
            {
                var supplement = await supplementTask;
                if (IsOutdated(request.RequestId))
                {
                    return FundDetailLoadResult.Ignored(request.RequestId, loadedState);
                }

                var fullState = _fundDetailPresenter.BuildWithSupplement(loadedState, supplement);
                return FundDetailLoadResult.Completed(request.RequestId, fullState, supplement);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Cancellation through the caller's token counts as stale work, not as a failure.
                return FundDetailLoadResult.Ignored(request.RequestId, loadedState);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                // An OperationCanceledException not caused by the caller's token is treated like
                // any other supplement error: Partial, unless the request is outdated.
                if (IsOutdated(request.RequestId))
                {
                    return FundDetailLoadResult.Ignored(request.RequestId, loadedState);
                }

                return FundDetailLoadResult.Partial(request.RequestId, loadedState);
            }
            catch
            {
                if (IsOutdated(request.RequestId))
                {
                    return FundDetailLoadResult.Ignored(request.RequestId, loadedState);
                }

                return FundDetailLoadResult.Partial(request.RequestId, loadedState);
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Cancelling during the detail await falls back to the pre-load state; the supplement
            // task is observed because nothing awaits it now.
            ObserveTask(supplementTask);
            return FundDetailLoadResult.Ignored(request.RequestId, request.FallbackState);
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            ObserveTask(supplementTask);
            if (IsOutdated(request.RequestId))
            {
                return FundDetailLoadResult.Ignored(request.RequestId, request.FallbackState);
            }

            // The record copy keeps the request's fallback state unchanged and only replaces the
            // hint and the status text, which is built from the fund code and name.
            var failedState = request.FallbackState with
            {
                HintText = FundDetailLoadCoordinatorCopyPresenter.DetailUnavailableHint,
                StatusText = FundDetailLoadCoordinatorCopyPresenter.FormatDetailApiFailed(request.Board.Code, request.Board.Name)
            };
            return FundDetailLoadResult.Failed(request.RequestId, failedState);
        }
        catch
        {
            ObserveTask(supplementTask);
            if (IsOutdated(request.RequestId))
            {
                return FundDetailLoadResult.Ignored(request.RequestId, request.FallbackState);
            }

            var failedState = request.FallbackState with
            {
                HintText = FundDetailLoadCoordinatorCopyPresenter.DetailUnavailableHint,
                StatusText = FundDetailLoadCoordinatorCopyPresenter.FormatDetailApiFailed(request.Board.Code, request.Board.Name)
            };
            return FundDetailLoadResult.Failed(request.RequestId, failedState);
        }
    }

    private static void ObserveTask(Task task)
    {
        // Runs only when the task faults and reads its Exception, which marks the fault as
        // observed. CancellationToken.None makes sure the continuation is never skipped.
        task.ContinueWith(
            t => t.Exception,
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously,
            TaskScheduler.Default);
    }

    private static Task<T> StartAsTask<T>(Func<Task<T>> factory)
    {
        try
        {
            // A Task returned by the factory passes through unchanged; only exceptions thrown
            // before a task exists are wrapped.
            return factory();
        }
        catch (Exception ex)
        {
            return Task.FromException<T>(ex);
        }
    }

    private bool IsOutdated(int requestId)
    {
        return requestId != Volatile.Read(ref _requestVersion);
    }
}

/// <summary>
/// Ties an id to the board and the fallback state; LoadAsync returns this fallback whenever the
/// detail data is not applied.
/// </summary>
public sealed record FundDetailLoadRequest(
    int RequestId,
    FundBoardSnapshot Board,
    FundDetailState FallbackState);

/// <summary>
/// Each factory sets at most one flag, and Completed sets none. Supplement is non-null only on
/// Completed results.
/// </summary>
public sealed record FundDetailLoadResult(
    int RequestId,
    FundDetailState State,
    FundDetailSupplementSnapshot? Supplement,
    bool IsIgnored,
    bool IsPartial,
    bool IsFailed)
{
    public static FundDetailLoadResult Ignored(int requestId, FundDetailState state)
    {
        return new FundDetailLoadResult(requestId, state, null, IsIgnored: true, IsPartial: false, IsFailed: false);
    }

    public static FundDetailLoadResult Completed(int requestId, FundDetailState state, FundDetailSupplementSnapshot supplement)
    {
        return new FundDetailLoadResult(requestId, state, supplement, IsIgnored: false, IsPartial: false, IsFailed: false);
    }

    public static FundDetailLoadResult Partial(int requestId, FundDetailState state)
    {
        return new FundDetailLoadResult(requestId, state, null, IsIgnored: false, IsPartial: true, IsFailed: false);
    }

    public static FundDetailLoadResult Failed(int requestId, FundDetailState state)
    {
        return new FundDetailLoadResult(requestId, state, null, IsIgnored: false, IsPartial: false, IsFailed: true);
    }
}
