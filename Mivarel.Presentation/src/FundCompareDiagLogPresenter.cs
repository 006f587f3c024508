/*
 * Formats a load failure as "Type: message" using the invariant culture; a null message renders as
 * empty.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 基金比较页诊断日志文案（加载失败等）。写日志由壳层负责。
/// </summary>
public static class FundCompareDiagLogPresenter
{
    public static string BuildLoadFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"{exceptionType}: {message}");
}
