/*
 * Builds single-line diagnostic strings for three soft-fail cases, each made of a fixed tag, the
 * exception type and the message, formatted with invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>组合推荐面板软失败诊断行格式化（5.Winform 追加进 DiagLog）。</summary>
public static class RiskPortfolioDiagLogPresenter
{
    /// <summary>
    /// For example, ("IOException", "x") gives "risk-tolerance soft-fail IOException: x". A null
    /// message adds nothing after the colon.
    /// </summary>
    public static string BuildRiskToleranceSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"risk-tolerance soft-fail {exceptionType}: {message}");

    public static string BuildMarketContextSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"market-context soft-fail {exceptionType}: {message}");

    /// <summary>
    /// Same shape as the two builders above; only the leading tag differs.
    /// </summary>
    public static string BuildContextLoadSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"context-load soft-fail {exceptionType}: {message}");
}
