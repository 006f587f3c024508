/*
 * Lets ERROR lines through unconditionally, matched without regard to case, and lets any other
 * level string, known or not, through only when full diagnostics is on.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 诊断日志级别门：error 恒落盘；info/warn 仅在全量诊断开启时落盘。
/// </summary>
public static class AppDiagLogLevelPresenter
{
    public const string LevelInfo = "INFO";

    public const string LevelWarn = "WARN";

    public const string LevelError = "ERROR";

    public static bool ShouldWrite(string level, bool fullDiagEnabled)
    {
        if (string.Equals(level, LevelError, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return fullDiagEnabled;
    }
}
