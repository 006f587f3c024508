namespace Mivarel.Presentation;

/// <summary>
/// WarmIndex budget-story gating (pure; no WinUI / FileSystem).
/// </summary>
public static class IndexSurfacePrewarmBudgetPresenter
{
    /// <summary>Default wall-time budget before switching MainWindow to selector UI.</summary>
    public static readonly TimeSpan Budget = TimeSpan.FromSeconds(1.5);

    /// <summary>
    /// This truncates to whole milliseconds; 1.5 s gives 1500.
    /// </summary>
    public static int BudgetMilliseconds => (int)Budget.TotalMilliseconds;

    /// <summary>
    /// Also unwraps one level of InnerException, so a timeout wrapped in another exception, such as
    /// an AggregateException from a Task, still counts as a budget timeout. Deeper nesting does
    /// not.
    /// </summary>
    public static bool IsBudgetTimeout(Exception? ex) =>
        ex is TimeoutException or OperationCanceledException
        || ex?.InnerException is TimeoutException or OperationCanceledException;
}
