/*
 * Builds chart session keys in a normalized form and compares them, so keys from different callers
 * match when they differ only in surrounding whitespace, the letter case of the code, or an
 * omitted indicator set or query key.
 */
using System.Buffers.Text;
using System.Collections.Immutable;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;

namespace Mivarel.Application.Market;

public static class IndexMarketChartSessionKeyFactory
{
    public const string DefaultIndicatorSet = "default";
    public const string DefaultQueryKey = "default";

    /// <summary>
    /// Null or blank parts become empty, and only the code is upper-cased, so " sh000300 " becomes
    /// "SH000300"; a blank indicator set or query key falls back to "default".
    /// </summary>
    public static IndexMarketChartSessionKey Build(
        string surface,
        string assetType,
        string code,
        string chartMode,
        string period,
        string? indicatorSet = null,
        string? queryKey = null)
        => new(
            Normalize(surface),
            Normalize(assetType),
            Normalize(code).ToUpperInvariant(),
            Normalize(chartMode),
            Normalize(period),
            string.IsNullOrWhiteSpace(indicatorSet) ? DefaultIndicatorSet : indicatorSet.Trim(),
            string.IsNullOrWhiteSpace(queryKey) ? DefaultQueryKey : queryKey.Trim());

    /// <summary>
    /// BeginRequest uses this ordinal string-form equality to decide whether to reset the applied
    /// watermarks.
    /// </summary>
    public static bool KeysEqual(IndexMarketChartSessionKey a, IndexMarketChartSessionKey b)
        => string.Equals(a.ToString(), b.ToString(), StringComparison.Ordinal);

    private static string Normalize(string value)
        => string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
}
