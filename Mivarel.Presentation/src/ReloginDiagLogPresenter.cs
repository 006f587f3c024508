/*
 * Builds relogin diagnostic lines with invariant culture. The inputs are put into the text
 * unchanged; the geometry line is stage, then exception type, then message.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>重登录诊断日志文案格式。</summary>
public static class ReloginDiagLogPresenter
{
    public static string BuildRestoreMainWindowSoftFailLog(string message)
        => string.Create(CultureInfo.InvariantCulture, $"restore main window soft-fail {message}");

    public static string BuildGeometryProbeFailLog(string stage, string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"geometry probe fail stage={stage} {exceptionType}: {message}");
}
