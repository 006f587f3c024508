/*
 * Observes a task without awaiting it, so a failure goes to the optional onFault callback and is
 * not left unobserved.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 长任务开火即忘：失败交给 <c>onFault</c> 回调，不 <c>async void</c>。
/// </summary>
public static class SafeFireAndForgetPresenter
{
    public static void Run(Task task, Action<Exception>? onFault = null)
    {
        ArgumentNullException.ThrowIfNull(task);

        if (task.IsCompleted)
        {
            ObserveCompleted(task, onFault);
            return;
        }

        _ = ObserveAsync(task, onFault);
    }

    private static async Task ObserveAsync(Task task, Action<Exception>? onFault)
    {
        try
        {
            // Awaiting rethrows the task's exception, including OperationCanceledException for a
            // canceled task, so this path passes cancellations to onFault.
            await task.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            onFault?.Invoke(ex);
        }
    }

    private static void ObserveCompleted(Task task, Action<Exception>? onFault)
    {
        // An already-completed canceled task returns here with no callback.
        if (!task.IsFaulted || task.Exception is null)
            return;

        onFault?.Invoke(task.Exception.GetBaseException());
    }
}
