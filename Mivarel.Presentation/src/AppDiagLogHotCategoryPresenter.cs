/*
 * Gates writes for high-frequency diagnostic categories and thins them by sampling. ShouldWrite
 * passes ERROR first, then sends chart-paint and index-flicker to the explicit-environment flag
 * and all other categories to the full-diagnostics flag; ShouldSample then keeps every Nth
 * sequence number.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 高频诊断日志门：
/// 无显式环境变量时 chart-paint / index-flicker 不落盘（ERROR 恒写入）；
/// 显式 ZENDAVIK_UI_DIAG 时照常落盘。
/// </summary>
public static class AppDiagLogHotCategoryPresenter
{
    public const string ChartPaint = "chart-paint";

    public const string IndexFlicker = "index-flicker";

    public const int DefaultSampleEvery = 32;

    public static bool RequiresExplicitDiagEnv(string category)
    {
        if (string.IsNullOrWhiteSpace(category))
        {
            return false;
        }

        return string.Equals(category, ChartPaint, StringComparison.OrdinalIgnoreCase)
               || string.Equals(category, IndexFlicker, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// fullDiagEnabled：全量诊断开关；explicitDiagEnv：环境变量是否显式开启。
    /// ERROR 恒 true。高频类别无显式环境时取 explicitDiagEnv。
    /// </summary>
    public static bool ShouldWrite(
        string category,
        string level,
        bool fullDiagEnabled,
        bool explicitDiagEnv)
    {
        if (string.Equals(level, "ERROR", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // For the two hot categories fullDiagEnabled is ignored, so turning on full diagnostics
        // alone does not log them.
        if (RequiresExplicitDiagEnv(category))
        {
            return explicitDiagEnv;
        }

        return fullDiagEnabled;
    }

    public static bool ShouldSample(int sequence, int every = DefaultSampleEvery)
    {
        // Sequences of 1 and below always pass, so the first event is kept. With every at 32,
        // sequence 64 passes and 65 does not; an every of 1 or less becomes 1 and passes
        // everything.
        if (sequence <= 1)
        {
            return true;
        }

        var span = every <= 1 ? 1 : every;
        return sequence % span == 0;
    }
}
