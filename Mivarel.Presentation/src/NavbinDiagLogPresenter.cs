/*
 * Builds NAVBIN diagnostic log lines with invariant culture, so number formatting does not vary
 * with locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 整理壳层 NAVBIN diag 文案；与 diag 哨兵字段名解耦（WPF 注入 Debug 输出）。
/// </summary>
public static class NavbinDiagLogPresenter
{
    /// <summary>
    /// allocMb is printed with two decimals, so 1.5 becomes allocMb=1.50.
    /// </summary>
    public static string BuildFinalizeAllocLog(double allocMb, long ms) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"finalize allocMb={allocMb:F2} ms={ms}");

    /// <summary>
    /// A null fund code interpolates as empty text after code=.
    /// </summary>
    public static string BuildReapplyOpenFundDetailTrendLog(string? fundCode) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"reapply open fund-detail trend after pack install code={fundCode}");
}
