/*
 * Declares running one recalculation pass and executing a tail recalculation for a single task,
 * which returns an integer result.
 */
namespace Mivarel.Application.Recalculation;

public interface INavRecalcTaskRunner
{
    Task<bool> RunOnceAsync(CancellationToken cancellationToken);
}

public interface INavTailRecalcExecutor
{
    Task<int> ExecuteAsync(Mivarel.Domain.Recalculation.NavRecalcTask task, CancellationToken cancellationToken);
}
