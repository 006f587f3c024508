namespace Mivarel.Presentation;

/// <summary>
/// Ctor / Startup 诊断行是否必须入队（恒 true）。
/// </summary>
public static class AppDiagLogStartupWritePresenter
{
    /// <summary>
    /// Startup lines bypass the level and category gates.
    /// </summary>
    public static bool ShouldEnqueueStartupWrites => true;
}
