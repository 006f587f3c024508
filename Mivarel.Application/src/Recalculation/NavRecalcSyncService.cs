/*
 * Turns NAV change records into one recalculation task per fund, then replays adjusted NAVs from
 * the stored raw events. Changes are grouped by trimmed code, ignoring case, into a task that runs
 * from the earliest affected date to the latest trade date, with the highest revision as its
 * target. A task whose start falls after that date is dropped. Every task is saved before any work
 * begins. Each fund's raw events then become scaled NAV, dividend and split rows, the replayer
 * produces adjusted values, rows from the task start are written, and a checkpoint is set at the
 * last one. Each task is finally marked completed or failed.
 */
using System.Globalization;
using Mivarel.Application.NavStore;
using Mivarel.Domain.NavStore;
using Mivarel.Domain.Recalculation;

namespace Mivarel.Application.Recalculation;

/// <summary>
/// 变更基金的复权净值重算：按基金合并变更为一条重算任务（自最早受影响日到最新交易日），
/// 先落任务，再由原始事件重放复权净值（<see cref="NavBinAdjustedNavReplayer"/>）写回复权行与检查点。
/// </summary>
public sealed class NavRecalcSyncService
{
    /// <summary>
    /// Fixed-point factor for the replayer's integer rows: a NAV of 1.2345 goes in as 1234500, and
    /// an AdjNav comes back divided by the same factor.
    /// </summary>
    private const double Scale = 1_000_000d;

    private readonly IRecalcTaskRepository _taskRepository;
    private readonly INavRawRepository _rawRepository;
    private readonly INavAdjustedRepository _adjustedRepository;
    private readonly TimeProvider _timeProvider;

    public NavRecalcSyncService(
        IRecalcTaskRepository taskRepository,
        INavRawRepository rawRepository,
        INavAdjustedRepository adjustedRepository,
        TimeProvider? timeProvider = null)
    {
        _taskRepository = taskRepository ?? throw new ArgumentNullException(nameof(taskRepository));
        _rawRepository = rawRepository ?? throw new ArgumentNullException(nameof(rawRepository));
        _adjustedRepository = adjustedRepository ?? throw new ArgumentNullException(nameof(adjustedRepository));
        _timeProvider = timeProvider ?? TimeProvider.System;
    }

    /// <summary>
    /// Returns the number of funds recalculated. A fund whose recalculation throws is marked
    /// failed and not counted, so 0 means the batch should be replayed.
    /// </summary>
    public async Task<int> SyncChangedFundsAsync(
        IReadOnlyList<NavChangeRecord> changes,
        DateOnly latestTradeDate,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(changes);
        // This one instant stamps every task and also forms the batch id, so all rows written by
        // one call share it.
        var now = _timeProvider.GetUtcNow();
        var tasks = changes
            .Where(change => !string.IsNullOrWhiteSpace(change.FundCode))
            .GroupBy(change => change.FundCode.Trim(), StringComparer.OrdinalIgnoreCase)
            .Select(fund => new NavRecalcTask(
                fund.Key,
                fund.Min(change => change.AffectedFromDate),
                latestTradeDate,
                now,
                TargetRevision: fund.Max(change => change.Revision)))
            .Where(task => task.RecalcFromDate <= task.RecalcToDate)
            .ToList();
        if (tasks.Count == 0)
        {
            return 0;
        }

        // Tasks are persisted before any recalculation, so funds not yet reached stay on record as
        // tasks if the loop stops early.
        await _taskRepository.UpsertTasksAsync(tasks, cancellationToken);

        // The id is 17 digits with millisecond precision, taken from the UTC instant.
        var batchId = now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        var affected = 0;
        foreach (var task in tasks)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                var progressDate = await RecalculateAsync(task, batchId, cancellationToken);
                // The recorded progress is the last date written, or RecalcToDate when nothing
                // qualified.
                await _taskRepository.MarkCompletedAsync(task.FundCode, task.TargetRevision, progressDate, cancellationToken);
                affected++;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // The filter lets cancellation escape, which ends the loop without marking the
                // task failed. Any other error stores its message, and the loop moves on to the
                // next fund.
                await _taskRepository.MarkFailedAsync(task.FundCode, task.TargetRevision, ex.Message, cancellationToken);
            }
        }

        return affected;
    }

    /// <summary>
    /// The adjust factor compounds from the first NAV, so the whole history up to RecalcToDate is
    /// replayed; only rows from RecalcFromDate on are written. Returns the last date written.
    /// </summary>
    private async Task<DateOnly> RecalculateAsync(NavRecalcTask task, string batchId, CancellationToken cancellationToken)
    {
        var events = await _rawRepository.ListRawEventsAsync(task.FundCode, DateOnly.MinValue, task.RecalcToDate, cancellationToken);
        var history = new List<FundNavHistoryRow>();
        var dividends = new List<FundDividendEventRow>();
        var splits = new List<FundSplitEventRow>();
        foreach (var e in events)
        {
            var date = ToYmd(e.TradeDate);
            // An event without a unit NAV adds no history row, but it can still add a dividend or
            // a split.
            if (e.UnitNav is double unit)
            {
                history.Add(new FundNavHistoryRow(task.FundCode, date, ToScaled(unit), e.AccNav is double acc ? ToScaled(acc) : null, null, e.SourceRevision, 0));
            }

            // Zero or negative cash adds no dividend row.
            if (e.DividendCash > 0d)
            {
                dividends.Add(new FundDividendEventRow(task.FundCode, date, null, ToScaled(e.DividendCash), e.SourceRevision));
            }

            // SplitRatio is new shares per old share; 1 (or 0) means no split.
            if (e.SplitRatio > 0d && e.SplitRatio != 1d)
            {
                // A split is stored as the scaled ratio over a scaled 1, so a ratio of 1.5 becomes
                // 1500000 over 1000000.
                splits.Add(new FundSplitEventRow(task.FundCode, date, ToScaled(e.SplitRatio), (long)Scale, e.SourceRevision));
            }
        }

        var replay = NavBinAdjustedNavReplayer.Replay(history, dividends, splits);
        var updatedAt = _timeProvider.GetUtcNow();
        var fromYmd = ToYmd(task.RecalcFromDate);
        // Rows before the task start and rows without an AdjNav are dropped; the earlier rows only
        // served to build the compounded factor.
        var rows = replay.Rows
            .Where(row => row.TradeDate >= fromYmd && row.AdjNav is not null)
            .Select(row => new FundNavAdjustedRow(
                task.FundCode,
                FromYmd(row.TradeDate),
                row.AdjNav!.Value / Scale,
                task.TargetRevision,
                batchId,
                updatedAt))
            .ToList();
        // With no qualifying rows, nothing is written and the checkpoint stays where it was.
        if (rows.Count == 0)
        {
            return task.RecalcToDate;
        }

        await _adjustedRepository.UpsertAdjustedRowsAsync(rows, cancellationToken);
        // The checkpoint takes the last row in replay order, and its AdjNav is already divided
        // back from scale.
        var last = rows[^1];
        await _adjustedRepository.UpsertCheckpointAsync(
            new FundAdjCheckpoint(task.FundCode, last.TradeDate, last.AdjNav, task.TargetRevision, updatedAt),
            cancellationToken);
        return last.TradeDate;
    }

    /// <summary>
    /// Rounds to the nearest integer, with halves going away from zero, so negative values mirror
    /// positive ones.
    /// </summary>
    private static long ToScaled(double value) => (long)Math.Round(value * Scale, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Computes year × 10000 + month × 100 + day; for example, month 3 and day 5 of year Y give
    /// Y0305, and integer order matches date order.
    /// </summary>
    private static int ToYmd(DateOnly date) => date.Year * 10000 + date.Month * 100 + date.Day;

    /// <summary>
    /// Reverses ToYmd; an integer that is not a valid date makes the DateOnly constructor throw.
    /// </summary>
    private static DateOnly FromYmd(int ymd) => new(ymd / 10000, ymd / 100 % 100, ymd % 100);
}
